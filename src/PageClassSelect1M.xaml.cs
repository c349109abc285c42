/*
 * Lets the user pick a character class by clicking one of the page's buttons, then closes the
 * window that hosts the page. Each button's Tag is compared with the string value registered for
 * each CLASS_INFO member through GlobalRagInfo.StringEnum. The matching enum value is stored in a
 * new RagClassInformation held in the public classInfo field. Page_Loaded caches the hosting
 * window so the click handler can close it. If Loaded has not supplied a window, the handler looks
 * it up from the clicked button instead.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using System.Data.SQLite;

using static GlobalRagInfo;



namespace RagDoram
{
    /// <summary>
    /// Interaction logic for PageClassSelect1M.xaml
    /// </summary>
    public partial class PageClassSelect1M : Page
    {
        /// <summary>
        /// Window that owns this page, set by Page_Loaded or lazily by button_Click; it stays null
        /// if the page is not hosted inside a Window.
        /// </summary>
        private Window parentWindow = null;

        /// <summary>
        /// Result of the selection, readable from outside the page; it stays null until a click
        /// gets past the Tag matching and reaches the assignment below.
        /// </summary>
        public RagClassInformation classInfo;
        
        /// <summary>
        /// The page only builds its XAML content here; the hosting window is looked up later, once
        /// the page is loaded into the visual tree.
        /// </summary>
        public PageClassSelect1M()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared Click handler for the class buttons, each told apart only by its Tag. It converts
        /// the Tag to a CLASS_INFO value, stores it in classInfo, and closes the owning window, so
        /// one click ends the selection.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Every exception raised in the handler is caught and discarded. This covers a sender
            // that is not a Button, a null Tag, or a missing window. In those cases the window
            // stays open, and classInfo keeps its previous value if the failure came before the
            // assignment.
            try{
            // The "as" cast yields null for a non-Button sender, and the following Tag access then
            // throws into the catch below.
            Button senderButton = sender as Button;
            // This starting value is always overwritten, because every branch of the chain below,
            // including the final else, assigns enumClass.
            CLASS_INFO enumClass = CLASS_INFO.CLASS_0_NOVICE;

            // The chain tests the Tag against each class's registered string in order, and the
            // first match wins. If two enum members shared a string, the earlier one would be
            // chosen. Because Tag is an object, Equals uses the Tag's own type: a string Tag
            // matches only an equal string, while a Tag of another type never matches. A Tag equal
            // to the CLASS_2_MONK string ends with CLASS_2_MONK. A Tag matching none of the listed
            // strings, or a non-string Tag, falls to the else and yields CLASS_SUMMONER.
            if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_0_NOVICE)))	{ enumClass = CLASS_INFO.CLASS_0_NOVICE; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_1_ACOLYTE))) { enumClass = CLASS_INFO.CLASS_1_ACOLYTE; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_1_ARCHER))) { enumClass = CLASS_INFO.CLASS_1_ARCHER; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_1_GUNSLINGER))) { enumClass = CLASS_INFO.CLASS_1_GUNSLINGER; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_1_MAGICIAN))) { enumClass = CLASS_INFO.CLASS_1_MAGICIAN; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_1_MERCHANT))) { enumClass = CLASS_INFO.CLASS_1_MERCHANT; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_1_NINJA))) { enumClass = CLASS_INFO.CLASS_1_NINJA; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_1_SWORDMAN))) { enumClass = CLASS_INFO.CLASS_1_SWORDMAN; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_1_TAEKWON_KID))) { enumClass = CLASS_INFO.CLASS_1_TAEKWON_KID; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_1_THIEF))) { enumClass = CLASS_INFO.CLASS_1_THIEF; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_2_ALCHEMIST))) { enumClass = CLASS_INFO.CLASS_2_ALCHEMIST; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_2_ASSASSIN))) { enumClass = CLASS_INFO.CLASS_2_ASSASSIN; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_2_BARD))) { enumClass = CLASS_INFO.CLASS_2_BARD; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_2_BLACK_SMITH))) { enumClass = CLASS_INFO.CLASS_2_BLACK_SMITH; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_2_CRUSADER))) { enumClass = CLASS_INFO.CLASS_2_CRUSADER; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_2_DANCER))) { enumClass = CLASS_INFO.CLASS_2_DANCER; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_2_HUNTER))) { enumClass = CLASS_INFO.CLASS_2_HUNTER; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_2_KNIGHT))) { enumClass = CLASS_INFO.CLASS_2_KNIGHT; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_2_MONK))) { enumClass = CLASS_INFO.CLASS_2_MONK; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_2_PRIEST))) { enumClass = CLASS_INFO.CLASS_2_PRIEST; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_2_ROGUE))) { enumClass = CLASS_INFO.CLASS_2_ROGUE; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_2_SAGE))) { enumClass = CLASS_INFO.CLASS_2_SAGE; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_2_SOUL_LINKER))) { enumClass = CLASS_INFO.CLASS_2_SOUL_LINKER; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_1_SUPER_NOVICE))) { enumClass = CLASS_INFO.CLASS_1_SUPER_NOVICE; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_2_TAEKWON_MASTER))) { enumClass = CLASS_INFO.CLASS_2_TAEKWON_MASTER; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_2_WIZARD))) { enumClass = CLASS_INFO.CLASS_2_WIZARD; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_ARCH_BISHOP))) { enumClass = CLASS_INFO.CLASS_ARCH_BISHOP; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_GENETICIST))) { enumClass = CLASS_INFO.CLASS_GENETICIST; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_GUILLOTINE_CROSS))) { enumClass = CLASS_INFO.CLASS_GUILLOTINE_CROSS; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_KAGEROU))) { enumClass = CLASS_INFO.CLASS_KAGEROU; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_MAESTRO))) { enumClass = CLASS_INFO.CLASS_MAESTRO; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_MECHANIC))) { enumClass = CLASS_INFO.CLASS_MECHANIC; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_OBORO))) { enumClass = CLASS_INFO.CLASS_OBORO; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_RANGER))) { enumClass = CLASS_INFO.CLASS_RANGER; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_REVEL))) { enumClass = CLASS_INFO.CLASS_REVEL; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_ROYAL_GUARD))) { enumClass = CLASS_INFO.CLASS_ROYAL_GUARD; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_RUNE_KNIGHT))) { enumClass = CLASS_INFO.CLASS_RUNE_KNIGHT; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_SHADOW_CHASER))) { enumClass = CLASS_INFO.CLASS_SHADOW_CHASER; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_SORCERER))) { enumClass = CLASS_INFO.CLASS_SORCERER; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_SOUL_REAPER))) { enumClass = CLASS_INFO.CLASS_SOUL_REAPER; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_STAR_GLADIATOR))) { enumClass = CLASS_INFO.CLASS_STAR_GLADIATOR; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_SUMMONER))) { enumClass = CLASS_INFO.CLASS_SUMMONER; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_SUPER_NOVICE_EX))) { enumClass = CLASS_INFO.CLASS_SUPER_NOVICE_EX; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_SURA))) { enumClass = CLASS_INFO.CLASS_SURA; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_T2_ASSASSIN_CROSS))) { enumClass = CLASS_INFO.CLASS_T2_ASSASSIN_CROSS; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_T2_CHAMPION))) { enumClass = CLASS_INFO.CLASS_T2_CHAMPION; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_T2_CREATOR))) { enumClass = CLASS_INFO.CLASS_T2_CREATOR; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_T2_CROWN))) { enumClass = CLASS_INFO.CLASS_T2_CROWN; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_T2_GYPSY))) { enumClass = CLASS_INFO.CLASS_T2_GYPSY; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_T2_HIGH_PRIEST))) { enumClass = CLASS_INFO.CLASS_T2_HIGH_PRIEST; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_T2_HIGH_WIZARD))) { enumClass = CLASS_INFO.CLASS_T2_HIGH_WIZARD; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_T2_LORD_KNIGHT))) { enumClass = CLASS_INFO.CLASS_T2_LORD_KNIGHT; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_T2_PALADIN))) { enumClass = CLASS_INFO.CLASS_T2_PALADIN; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_T2_PROFESSOR))) { enumClass = CLASS_INFO.CLASS_T2_PROFESSOR; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_T2_SNIPER))) { enumClass = CLASS_INFO.CLASS_T2_SNIPER; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_T2_STALKER))) { enumClass = CLASS_INFO.CLASS_T2_STALKER; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_T2_WHITE_SMITH))) { enumClass = CLASS_INFO.CLASS_T2_WHITE_SMITH; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_WANDERER))) { enumClass = CLASS_INFO.CLASS_WANDERER; }
            else if (senderButton.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(CLASS_INFO.CLASS_WARLOCK))) { enumClass = CLASS_INFO.CLASS_WARLOCK; }
            else { enumClass = CLASS_INFO.CLASS_SUMMONER; }


            // A fresh RagClassInformation is made on every click, so a later click replaces the
            // earlier result instead of changing it.
            this.classInfo = new RagClassInformation();
            // The chosen enum value is passed to SetClassInfo. What that object derives from it is
            // decided inside RagClassInformation, not on this page.
            this.classInfo.SetClassInfo(enumClass);

            // This is a fallback for when Page_Loaded has not run or found no Window. The window
            // is then looked up from the clicked button, which sits in the same visual tree. If
            // this still gives null, the Close call throws and the catch swallows it, leaving the
            // window open.
            if (this.parentWindow == null) { this.parentWindow = Window.GetWindow(sender as Button); }
            // The window is closed only after classInfo has been assigned, so code that reacts to
            // the window closing can already read the selection.
            this.parentWindow.Close();

            }catch(Exception exc){}
        }

        /// <summary>
        /// The handler runs once the page is in a visual tree, which is the earliest point where
        /// its hosting Window can be found.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Window.GetWindow walks up from the page to its owning Window. When the page is
            // hosted outside a Window, the result is null, and button_Click repeats the lookup on
            // demand.
            this.parentWindow = Window.GetWindow(sender as Page);
        }


    }
}
