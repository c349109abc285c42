/*
 * Lets the user pick a character class by clicking a button on a WPF page, then closes the window
 * that hosts the page. The clicked button's Tag is compared with the string value of each
 * CLASS_INFO member in turn, and the first match is used. A new RagClassInformation is built from
 * that match and stored in the public classInfo field, where the code that opened the window can
 * read it after the window closes. Page_Loaded caches the hosting window in parentWindow, and
 * button_Click looks the window up from the button if that cache is still null. Any exception in
 * the click handler is caught and discarded, so on failure the window stays open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using static GlobalRagInfo;

namespace RagDoram {
    public partial class PageClassSelect1W : Page {

        /// <summary>
        /// The window that hosts this page. It is set when the page loads, or on the first click if
        /// it is still null then, and closing it ends the selection.
        /// </summary>
        private Window parentWindow = null;
        /// <summary>
        /// The selection result. It stays null until a click reaches the assignment in
        /// button_Click, and every later click replaces it with a new instance.
        /// </summary>
        public GlobalRagInfo.RagClassInformation classInfo;

        /// <summary>
        /// Builds the page's controls from its markup. No selection state is set up here: classInfo
        /// stays null and parentWindow is filled in later.
        /// </summary>
        public PageClassSelect1W() {
            InitializeComponent();
        }

        /// <summary>
        /// Maps the clicked button to a CLASS_INFO member and stores the result in classInfo before
        /// closing the window. If sender is not a Button, btn is null and the first Tag access
        /// throws. A null Tag throws in the same way. Either exception lands in the empty catch, so
        /// nothing is stored and the window stays open.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e) {
            try {
                Button btn = sender as Button;
                // Every branch below assigns cinfo, and the closing else guarantees it is
                // definitely assigned before SetClassInfo uses it.
                CLASS_INFO cinfo;
                // Tag is an object, so Equals matches only when Tag holds a string equal to the
                // member's string value. A Tag of another type with the same text does not match.
                // The chain is tested top to bottom and the first hit wins, so if two members ever
                // shared a string value, the one tested earlier would be chosen. For example, a
                // Tag equal to CLASS_2_KNIGHT's string fails the first 17 comparisons and matches
                // the 18th. Each comparison calls GetStringValue again, so buttons further down
                // cost more lookups per click.
                if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_ACOLYTE))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_1_ACOLYTE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_ARCHER))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_1_ARCHER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_GUNSLINGER))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_1_GUNSLINGER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_MAGICIAN))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_1_MAGICIAN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_MERCHANT))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_1_MERCHANT;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_NINJA))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_1_NINJA;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_SWORDMAN))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_1_SWORDMAN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_TAEKWON_KID))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_1_TAEKWON_KID;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_THIEF))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_1_THIEF;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ALCHEMIST))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_2_ALCHEMIST;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ASSASSIN))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_2_ASSASSIN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_BARD))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_2_BARD;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_BLACK_SMITH))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_2_BLACK_SMITH;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_CRUSADER))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_2_CRUSADER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_DANCER))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_2_DANCER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_HUNTER))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_2_HUNTER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_KNIGHT))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_2_KNIGHT;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_MONK))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_2_MONK;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_PRIEST))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_2_PRIEST;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ROGUE))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_2_ROGUE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_SAGE))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_2_SAGE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_SOUL_LINKER))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_2_SOUL_LINKER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_SUPER_NOVICE))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_1_SUPER_NOVICE;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_TAEKWON_MASTER))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_2_TAEKWON_MASTER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_WIZARD))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_2_WIZARD;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ARCH_BISHOP))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_ARCH_BISHOP;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GENETICIST))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_GENETICIST;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GUILLOTINE_CROSS))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_GUILLOTINE_CROSS;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_KAGEROU))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_KAGEROU;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MAESTRO))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_MAESTRO;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MECHANIC))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_MECHANIC;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_OBORO))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_OBORO;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_RANGER))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_RANGER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_REVEL))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_REVEL;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ROYAL_GUARD))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_ROYAL_GUARD;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_RUNE_KNIGHT))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_RUNE_KNIGHT;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SHADOW_CHASER))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_SHADOW_CHASER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SORCERER))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_SORCERER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SOUL_REAPER))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_SOUL_REAPER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_STAR_GLADIATOR))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_STAR_GLADIATOR;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE_EX))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE_EX;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SURA))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_SURA;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_ASSASSIN_CROSS))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_T2_ASSASSIN_CROSS;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CHAMPION))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_T2_CHAMPION;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CREATOR))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_T2_CREATOR;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CROWN))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_T2_CROWN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_GYPSY))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_T2_GYPSY;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_PRIEST))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_PRIEST;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_WIZARD))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_WIZARD;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_LORD_KNIGHT))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_T2_LORD_KNIGHT;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_PALADIN))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_T2_PALADIN;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_PROFESSOR))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_T2_PROFESSOR;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_SNIPER))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_T2_SNIPER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_STALKER))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_T2_STALKER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_WHITE_SMITH))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_T2_WHITE_SMITH;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WANDERER))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_WANDERER;
                }
                else if (btn.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WARLOCK))) {
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_WARLOCK;
                }
                else {
                    // An unmatched Tag yields CLASS_SUMMONER, the same result as the explicit
                    // Summoner test. A caller reading classInfo cannot tell the two cases apart.
                    cinfo = GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER;
                }
                // A new instance is created on every click rather than reusing the previous one.
                // If SetClassInfo throws, classInfo still holds this new instance, and the
                // exception is swallowed.
                classInfo = new GlobalRagInfo.RagClassInformation();
                // Fills the new instance from the chosen enum member. What it sets is defined in
                // GlobalRagInfo.
                classInfo.SetClassInfo(cinfo);
                // parentWindow is still null if the click comes before Page_Loaded ran, or if the
                // page had no Window ancestor when it loaded.
                if (parentWindow == null) {
                    // Window.GetWindow walks up from the button to the nearest enclosing Window
                    // and returns null if there is none.
                    parentWindow = Window.GetWindow(sender as Button);
                }
                // Closing the window returns control to whoever opened it, and that code can then
                // read classInfo. If no window was found, this call throws a
                // NullReferenceException, which the catch absorbs. In that case classInfo is
                // already set but nothing closes.
                parentWindow.Close();
            }
            catch (Exception ex) {
            }
        }

        /// <summary>
        /// Runs when the page is loaded into its element tree, which is when a hosting Window can
        /// first be found. The cached value lets button_Click skip the lookup.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e) {
            // sender is cast with as, so if it is not a Page, GetWindow receives null.
            // parentWindow then stays null, and button_Click falls back to looking the window up
            // from the button.
            parentWindow = Window.GetWindow(sender as Page);
        }
    }
}
