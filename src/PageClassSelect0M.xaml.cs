/*
 * Lets the user pick a character class by clicking a button on a WPF page, then closes the window
 * that hosts the page. Each button's Tag is matched against the string that
 * GlobalRagInfo.StringEnum.GetStringValue gives for a CLASS_INFO member. The matched member is
 * passed to a new RagClassInformation, which is left in the public classInfo field. Page_Loaded
 * caches the host window so the click handler can close it, and the click handler looks the window
 * up itself if Loaded has not yet set it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RagDoram
{
    /// <summary>
    /// PageClassSelect0M.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class PageClassSelect0M : Page
    {
        /// <summary>
        /// Host window of the page, cached by Page_Loaded or, failing that, by the first button
        /// click; the click handler closes it once a class has been stored.
        /// </summary>
        Window parentWindow;
        /// <summary>
        /// Result of the selection. It stays null until a click reaches SetClassInfo, and each
        /// later click replaces it with a fresh object rather than changing the old one. It is
        /// public, so code holding the page can read it after the window closes.
        /// </summary>
        public GlobalRagInfo.RagClassInformation classInfo;

        public PageClassSelect0M()
        {
            // Builds the buttons and other elements declared in the page's XAML; until this runs
            // the page has no content to click.
            InitializeComponent();
        }

        /// <summary>
        /// Shared handler for the class buttons: it turns the clicked button's Tag into a
        /// CLASS_INFO value, builds classInfo from it and closes the host window. The whole body
        /// runs inside a try whose catch is empty, so any exception ends the click silently and
        /// skips the remaining steps. For example, if the host window cannot be found, classInfo is
        /// already set but the window stays open.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The as cast yields null when sender is not a Button; the Tag access below then
                // throws, and the catch ends the click before classInfo is touched.
                System.Windows.Controls.Button btn = sender as System.Windows.Controls.Button;
                // Starting value only; every path through the chain below assigns CI again before
                // it is used.
                GlobalRagInfo.CLASS_INFO CI = GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE;
                // Tags are compared with object.Equals against each member's string value, in the
                // order written here, and the first match wins. If two members ever shared a
                // string, the earlier branch would take it. A string Tag compares by content,
                // while a Tag of any other type matches none of the branches and falls to the
                // final else. A null Tag throws here and is caught below. Supporting another class
                // means adding a branch of the same shape and giving a button a Tag equal to that
                // member's string value.
                if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_ACOLYTE)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_1_ACOLYTE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_ARCHER)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_1_ARCHER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_GUNSLINGER)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_1_GUNSLINGER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_MAGICIAN)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_1_MAGICIAN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_MERCHANT)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_1_MERCHANT;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_NINJA)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_1_NINJA;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_SWORDMAN)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_1_SWORDMAN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_TAEKWON_KID)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_1_TAEKWON_KID;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_THIEF)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_1_THIEF;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ALCHEMIST)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_2_ALCHEMIST;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ASSASSIN)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_2_ASSASSIN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_BARD)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_2_BARD;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_BLACK_SMITH)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_2_BLACK_SMITH;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_CRUSADER)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_2_CRUSADER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_DANCER)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_2_DANCER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_HUNTER)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_2_HUNTER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_KNIGHT)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_2_KNIGHT;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_MONK)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_2_MONK;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_PRIEST)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_2_PRIEST;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ROGUE)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_2_ROGUE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_SAGE)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_2_SAGE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_SOUL_LINKER)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_2_SOUL_LINKER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_SUPER_NOVICE)))
                {
                    // This branch sits among the second-tier checks rather than with the other
                    // CLASS_1 ones. Because only the first match counts, its position matters only
                    // if its string equals another member's.
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_1_SUPER_NOVICE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_TAEKWON_MASTER)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_2_TAEKWON_MASTER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_WIZARD)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_2_WIZARD;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ARCH_BISHOP)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_ARCH_BISHOP;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GENETICIST)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_GENETICIST;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GUILLOTINE_CROSS)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_GUILLOTINE_CROSS;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_KAGEROU)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_KAGEROU;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MAESTRO)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_MAESTRO;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MECHANIC)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_MECHANIC;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_OBORO)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_OBORO;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_RANGER)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_RANGER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_REVEL)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_REVEL;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ROYAL_GUARD)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_ROYAL_GUARD;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_RUNE_KNIGHT)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_RUNE_KNIGHT;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SHADOW_CHASER)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_SHADOW_CHASER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SORCERER)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_SORCERER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SOUL_REAPER)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_SOUL_REAPER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_STAR_GLADIATOR)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_STAR_GLADIATOR;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE_EX)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE_EX;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SURA)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_SURA;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_ASSASSIN_CROSS)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_T2_ASSASSIN_CROSS;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CHAMPION)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_T2_CHAMPION;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CREATOR)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_T2_CREATOR;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CROWN)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_T2_CROWN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_GYPSY)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_T2_GYPSY;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_PRIEST)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_PRIEST;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_WIZARD)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_WIZARD;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_LORD_KNIGHT)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_T2_LORD_KNIGHT;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_PALADIN)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_T2_PALADIN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_PROFESSOR)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_T2_PROFESSOR;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_SNIPER)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_T2_SNIPER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_STALKER)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_T2_STALKER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_WHITE_SMITH)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_T2_WHITE_SMITH;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WANDERER)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_WANDERER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WARLOCK)))
                {
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_WARLOCK;
                }
                else
                {
                    // Any Tag that matched none of the branches above, including a Tag that is not
                    // a string, selects CLASS_SUMMONER. An unrecognised button therefore still
                    // produces a result and still closes the window.
                    CI = GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER;
                }

                // A new object is created on every click, so a reference taken from classInfo
                // before this click keeps its previous class.
                classInfo = new GlobalRagInfo.RagClassInformation();
                classInfo.SetClassInfo(CI);

                // Loaded normally fills parentWindow first; this lookup covers a click that
                // arrives while it is still null. Window.GetWindow walks up from the button to the
                // Window containing it and returns null when there is none. In that case Close
                // below throws, and the catch discards the exception with classInfo already set.
                if (this.parentWindow == null)
                {
                    this.parentWindow = System.Windows.Window.GetWindow((System.Windows.DependencyObject)sender);
                }

                // Closing the host ends the selection. The handler returns nothing, so the chosen
                // class is passed on only through classInfo.
                this.parentWindow.Close();
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Runs when the page is loaded into its host. Loaded can fire again if the page is removed
        /// and shown again, and each time the cached window is refreshed from the page itself.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Here sender is the page, so GetWindow finds the Window that displays it. If the page
            // sits in a Frame inside a window, that outer window is the one the click handler
            // closes.
            this.parentWindow = System.Windows.Window.GetWindow((System.Windows.DependencyObject)sender);
        }
    }
    
}
