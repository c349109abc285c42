/*
 * Lets the user pick a character class by clicking one of several buttons on a WPF page, then
 * closes the window that hosts the page. Page_Loaded caches the hosting window in parentWindow
 * when the page loads. button_Click, which all the buttons share, matches the clicked button's Tag
 * against the string each CLASS_INFO value maps to through StringEnum.GetStringValue, builds a new
 * RagClassInformation for the matched value and keeps it in the public classInfo field, then
 * closes the cached window, looking it up from the button if the cache is still null. Any
 * exception inside the handler is caught and discarded, so a click that throws before Close leaves
 * the window open.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RagDoram
{
    /// <summary>
    /// Interaction logic for PageClassSelect0W.xaml
    /// </summary>
    public partial class PageClassSelect0W : Page
    {
        /// <summary>
        /// Builds the controls declared in the page's XAML; the buttons and their Tag values exist
        /// only after InitializeComponent returns.
        /// </summary>
        public PageClassSelect0W()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Window that hosts this page, set when the page loads and reused by button_Click to close
        /// it; it stays null if the page is not inside a Window, since Window.GetWindow then
        /// returns null.
        /// </summary>
        private Window parentWindow;
        /// <summary>
        /// Result of the selection: null until a click gets past the matching chain, then replaced
        /// with a new RagClassInformation on each such click rather than updated in place. Being
        /// public, it can be read from outside the page after the hosting window has closed.
        /// </summary>
        public GlobalRagInfo.RagClassInformation classInfo;

        /// <summary>
        /// Shared click handler for the class buttons, which tells them apart only by their Tag, so
        /// each button needs a Tag equal to the string of one CLASS_INFO value. For example, a Tag
        /// equal to GetStringValue(CLASS_1_ARCHER) fails the novice and acolyte tests, matches the
        /// archer test, and yields a RagClassInformation set up for CLASS_1_ARCHER before the
        /// window closes.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Everything, including the final Close, runs inside this try; the empty catch absorbs
            // any exception, such as from a null Tag, a sender that is not a Button, or a null
            // parentWindow, and the click then has no visible effect.
            try
            {
                // The cast throws InvalidCastException if the event came from anything other than
                // a Button, and the catch below absorbs it.
                Button btn = (Button)sender;
                // This initial value is never the result: every branch of the chain below,
                // including the final else, assigns classEnum.
                GlobalRagInfo.CLASS_INFO classEnum = GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE;

                // Tag.Equals dispatches on the Tag's runtime type; when Tag is a string, the
                // comparison is ordinal and case-sensitive, so the Tag must match GetStringValue's
                // output exactly. A null Tag throws here before any test completes. The tests run
                // in order and the first match wins, so if two CLASS_INFO values shared a string,
                // the earlier branch would take it.
                if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_ACOLYTE)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_1_ACOLYTE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_ARCHER)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_1_ARCHER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_GUNSLINGER)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_1_GUNSLINGER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_MAGICIAN)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_1_MAGICIAN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_MERCHANT)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_1_MERCHANT;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_NINJA)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_1_NINJA;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_SWORDMAN)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_1_SWORDMAN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_TAEKWON_KID)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_1_TAEKWON_KID;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_THIEF)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_1_THIEF;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ALCHEMIST)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_2_ALCHEMIST;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ASSASSIN)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_2_ASSASSIN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_BARD)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_2_BARD;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_BLACK_SMITH)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_2_BLACK_SMITH;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_CRUSADER)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_2_CRUSADER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_DANCER)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_2_DANCER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_HUNTER)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_2_HUNTER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_KNIGHT)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_2_KNIGHT;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_MONK)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_2_MONK;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_PRIEST)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_2_PRIEST;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ROGUE)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_2_ROGUE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_SAGE)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_2_SAGE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_SOUL_LINKER)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_2_SOUL_LINKER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_SUPER_NOVICE)))
                {
                    // This test sits among the second-class tests; its position only affects the
                    // result if its string equals one tested earlier.
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_1_SUPER_NOVICE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_TAEKWON_MASTER)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_2_TAEKWON_MASTER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_WIZARD)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_2_WIZARD;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ARCH_BISHOP)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_ARCH_BISHOP;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GENETICIST)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_GENETICIST;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GUILLOTINE_CROSS)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_GUILLOTINE_CROSS;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_KAGEROU)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_KAGEROU;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MAESTRO)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_MAESTRO;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MECHANIC)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_MECHANIC;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_OBORO)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_OBORO;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_RANGER)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_RANGER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_REVEL)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_REVEL;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ROYAL_GUARD)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_ROYAL_GUARD;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_RUNE_KNIGHT)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_RUNE_KNIGHT;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SHADOW_CHASER)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_SHADOW_CHASER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SORCERER)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_SORCERER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SOUL_REAPER)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_SOUL_REAPER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_STAR_GLADIATOR)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_STAR_GLADIATOR;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE_EX)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE_EX;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SURA)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_SURA;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_ASSASSIN_CROSS)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_T2_ASSASSIN_CROSS;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CHAMPION)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_T2_CHAMPION;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CREATOR)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_T2_CREATOR;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CROWN)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_T2_CROWN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_GYPSY)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_T2_GYPSY;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_PRIEST)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_PRIEST;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_WIZARD)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_WIZARD;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_LORD_KNIGHT)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_T2_LORD_KNIGHT;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_PALADIN)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_T2_PALADIN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_PROFESSOR)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_T2_PROFESSOR;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_SNIPER)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_T2_SNIPER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_STALKER)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_T2_STALKER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_WHITE_SMITH)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_T2_WHITE_SMITH;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WANDERER)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_WANDERER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WARLOCK)))
                {
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_WARLOCK;
                }
                else //CLASS_SUMMONER
                {
                    // Reached when the Tag matches none of the strings above, so an unknown or
                    // misspelled Tag selects CLASS_SUMMONER, the same value its own explicit test
                    // produces.
                    classEnum = GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER;
                }

                // A new object is created on each click, so an earlier selection is discarded
                // rather than merged.
                this.classInfo = new GlobalRagInfo.RagClassInformation();
                // If SetClassInfo throws, classInfo has already been replaced by the new object,
                // and the window stays open because Close is never reached.
                this.classInfo.SetClassInfo(classEnum);

                // Falls back to finding the window from the button when Page_Loaded has not run or
                // found no window; the result is cached for later clicks.
                if (this.parentWindow == null)
                {
                    // Window.GetWindow walks up from the clicked button to the Window that
                    // contains it; if there is none it returns null, and the Close below then
                    // throws into the catch.
                    this.parentWindow = Window.GetWindow((Button)sender);
                }

                // classInfo is assigned before this call, so it is already filled in by the time
                // the window closes.
                this.parentWindow.Close();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Runs once the page is part of the element tree, which is when Window.GetWindow can find
        /// the hosting window; in the constructor the page is not yet attached to one.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Caching here lets button_Click skip its own lookup; if the page is hosted outside a
            // Window this stores null and the click handler retries from the button.
            this.parentWindow = Window.GetWindow(this);
        }
    }
}
