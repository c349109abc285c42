/*
 * A WPF page that lets the user pick a character class by clicking one of its buttons, then closes
 * the window that hosts it. Every button shares one click handler. The handler reads the button's
 * Tag, compares it with the string value of each class enum member in turn, and builds a new
 * RagClassInformation for the member that matched. The result is left in the public classInfo
 * field, which is filled before the window closes. The hosting window is looked up once when the
 * page loads, and the click handler looks it up again if that lookup gave null.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RagDoram
{
    /// <summary>
    /// Interaction logic for PageClassSelect2W.xaml
    /// </summary>
    public partial class PageClassSelect2W : Page
    {
        /// <summary>
        /// Hosting window that the click handler closes once a class is chosen. Page_Loaded sets
        /// it, and button_Click fills it only while it is still null, so the first lookup that
        /// succeeds is kept for later clicks.
        /// </summary>
        private Window parentWindow = null;
        /// <summary>
        /// The page's only output. It stays null until a click gets as far as building a class
        /// record. Each later click replaces it with a new instance instead of changing the old
        /// one.
        /// </summary>
        public GlobalRagInfo.RagClassInformation classInfo;
        /// <summary>
        /// InitializeComponent loads the page's markup. Until that runs, the buttons whose clicks
        /// reach button_Click do not exist.
        /// </summary>
        public PageClassSelect2W()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared click handler for every class button. It turns the clicked button's Tag into a
        /// CLASS_INFO member through a chain of if/else tests, stores a new class record in
        /// classInfo, then closes the hosting window. The tests run top to bottom and stop at the
        /// first match. If two members had equal string values, the one tested earlier would always
        /// win, so the order of the branches matters when adding entries.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Every exception in the handler is caught and dropped, so a failed click leaves the
            // window open and gives the user no message. If the failure happens before the new
            // record is built, classInfo keeps its previous value, which is null on the first
            // click. If only the close fails, the new value is already stored.
            try
            {
                // The `as` cast gives null when the sender is not a Button. The next btn.Tag
                // access then throws, the catch block swallows it, and nothing is selected. A
                // button whose Tag is null fails the same way.
                Button btn = sender as Button;

                // This starting value is never what the handler ends with, because every branch of
                // the chain assigns classType, including the final else. It only gives the
                // variable its type and a definite value.
                var classType = GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE;

                // Tag is an object, so Equals runs the Tag's own equality. A string Tag matches
                // only when its characters equal the member's string value exactly, with case
                // counting. A Tag of any other type matches nothing and falls through to the else.
                // For example, a button whose Tag holds the same text as
                // GetStringValue(CLASS_1_ARCHER) fails the NOVICE and ACOLYTE tests and is matched
                // by the third test.
                if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_ACOLYTE)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_ACOLYTE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_ARCHER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_ARCHER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_GUNSLINGER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_GUNSLINGER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_MAGICIAN)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_MAGICIAN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_MERCHANT)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_MERCHANT;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_NINJA)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_NINJA;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_SWORDMAN)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_SWORDMAN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_TAEKWON_KID)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_TAEKWON_KID;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_THIEF)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_THIEF;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ALCHEMIST)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_ALCHEMIST;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ASSASSIN)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_ASSASSIN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_BARD)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_BARD;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_BLACK_SMITH)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_BLACK_SMITH;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_CRUSADER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_CRUSADER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_DANCER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_DANCER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_HUNTER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_HUNTER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_KNIGHT)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_KNIGHT;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_MONK)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_MONK;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_PRIEST)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_PRIEST;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ROGUE)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_ROGUE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_SAGE)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_SAGE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_SOUL_LINKER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_SOUL_LINKER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_SUPER_NOVICE)))
                {
                    // CLASS_1_SUPER_NOVICE is tested here, among the second-tier members, rather
                    // than with the other first-tier ones. Because the chain stops at the first
                    // match, its position only matters if another member shares its string value.
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_SUPER_NOVICE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_TAEKWON_MASTER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_TAEKWON_MASTER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_WIZARD)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_WIZARD;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ARCH_BISHOP)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_ARCH_BISHOP;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GENETICIST)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_GENETICIST;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GUILLOTINE_CROSS)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_GUILLOTINE_CROSS;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_KAGEROU)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_KAGEROU;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MAESTRO)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_MAESTRO;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MECHANIC)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_MECHANIC;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_OBORO)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_OBORO;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_RANGER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_RANGER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_REVEL)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_REVEL;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ROYAL_GUARD)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_ROYAL_GUARD;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_RUNE_KNIGHT)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_RUNE_KNIGHT;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SHADOW_CHASER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_SHADOW_CHASER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SORCERER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_SORCERER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SOUL_REAPER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_SOUL_REAPER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_STAR_GLADIATOR)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_STAR_GLADIATOR;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE_EX)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE_EX;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SURA)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_SURA;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_ASSASSIN_CROSS)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_ASSASSIN_CROSS;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CHAMPION)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_CHAMPION;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CREATOR)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_CREATOR;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CROWN)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_CROWN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_GYPSY)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_GYPSY;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_PRIEST)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_PRIEST;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_WIZARD)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_WIZARD;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_LORD_KNIGHT)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_LORD_KNIGHT;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_PALADIN)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_PALADIN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_PROFESSOR)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_PROFESSOR;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_SNIPER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_SNIPER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_STALKER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_STALKER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_WHITE_SMITH)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_WHITE_SMITH;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WANDERER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_WANDERER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WARLOCK)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_WARLOCK;
                }
                else
                {
                    // A Tag that matches none of the tests falls back to CLASS_SUMMONER, the same
                    // member that has its own explicit branch above. An unrecognized or misspelled
                    // Tag therefore still yields a class and still closes the window, and a caller
                    // cannot tell it apart from a real Summoner pick.
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER;
                }

                // A fresh record is created on each click instead of reusing the old one, so
                // anything holding a reference from an earlier click keeps its own copy unchanged.
                classInfo = new GlobalRagInfo.RagClassInformation();
                // The chosen enum member is passed to the record, which fills itself from that
                // value. No other input is given to it.
                classInfo.SetClassInfo(classType);
                // This lookup only runs when Page_Loaded left the field null. That happens if the
                // click arrives before the page was loaded, or if the earlier lookup found no
                // window. The clicked button is used as the starting point, because
                // Window.GetWindow walks up from the element passed in to find the window that
                // contains it.
                if (parentWindow == null) {
                    parentWindow = Window.GetWindow(sender as Button);
                }
                // Close comes after classInfo is assigned, so the selection is already stored when
                // the window starts closing. If no hosting window was found, parentWindow is still
                // null here. The call then throws and is swallowed by the catch block, leaving the
                // page open while classInfo keeps the new value.
                parentWindow.Close();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Caches the window that hosts this page, so that a click normally reuses it instead of
        /// looking it up again. Window.GetWindow returns null when the page is not inside a Window.
        /// In that case the click handler tries its own lookup, starting from the button that was
        /// clicked.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            parentWindow = Window.GetWindow(sender as Page);
        }
    }
}
