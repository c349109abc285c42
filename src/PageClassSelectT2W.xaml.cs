/*
 * A WPF page that turns a button click into a chosen class and closes the window that hosts it.
 * Page_Loaded stores the host window in parentWindow. button_Click reads the clicked button's Tag
 * and tests it, one value at a time, against the string value of CLASS_INFO members until one
 * matches. It then puts a new RagClassInformation built from that member into the public classInfo
 * field and closes the window. classInfo is only assigned by a click that gets past the Tag
 * matching, so code that reads it after the window closes finds null if the window was closed
 * without one.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RagDoram
{
    /// <summary>
    /// Interaction logic for PageClassSelectT2W.xaml
    /// </summary>
    public partial class PageClassSelectT2W : Page
    {
        /// <summary>
        /// Host window of this page, cached by Page_Loaded. It stays null until Loaded has run or
        /// until button_Click looks the window up itself. Once set, it is only replaced by a later
        /// Loaded event.
        /// </summary>
        private Window parentWindow = null;

        /// <summary>
        /// Result of the page: it is replaced by a new object on each click that reaches the
        /// assignment in button_Click. It keeps its earlier value, or null before any click, if the
        /// handler throws before that point or the window is closed some other way.
        /// </summary>
        public GlobalRagInfo.RagClassInformation classInfo;

        /// <summary>
        /// InitializeComponent builds the page from its XAML, so the buttons and their Tags exist
        /// only after this call returns.
        /// </summary>
        public PageClassSelectT2W()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Finds the clicked button through sender rather than through a named control, so one
        /// handler can serve any number of buttons. The only thing that tells them apart is each
        /// button's Tag. The handler's result is a side effect: classInfo is set and the window is
        /// closed; it returns nothing.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Every exception in the handler is swallowed by the empty catch below. A sender that
            // is not a Button throws at the cast, and a button with a null Tag throws at the first
            // Tag.Equals. In both cases classInfo is left as it was and the window stays open.
            try
            {
                // Tag is typed as object, so Equals here is string.Equals only because the XAML
                // sets each Tag as a plain string. That makes the match exact, ordinal and
                // case-sensitive: "로드나이트" matches, "로드 나이트" or a trailing space does
                // not. A Tag changed in the XAML without changing the string value of the enum
                // member drops to the fallback branch.
                Button p_button = (Button)sender;
                GlobalRagInfo.CLASS_INFO selected_class = GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE;
                // The chain runs top to bottom and stops at the first match, calling
                // GetStringValue again for each test. For example, a Tag equal to CLASS_2_KNIGHT's
                // string value is compared and rejected 17 times before the 18th test matches it.
                // Order changes the result only when two members share a string value, in which
                // case the earlier test wins.
                if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_ACOLYTE)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_1_ACOLYTE;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_ARCHER)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_1_ARCHER;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_GUNSLINGER)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_1_GUNSLINGER;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_MAGICIAN)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_1_MAGICIAN;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_MERCHANT)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_1_MERCHANT;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_NINJA)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_1_NINJA;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_SWORDMAN)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_1_SWORDMAN;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_TAEKWON_KID)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_1_TAEKWON_KID;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_THIEF)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_1_THIEF;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ALCHEMIST)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_2_ALCHEMIST;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ASSASSIN)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_2_ASSASSIN;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_BARD)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_2_BARD;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_BLACK_SMITH)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_2_BLACK_SMITH;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_CRUSADER)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_2_CRUSADER;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_DANCER)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_2_DANCER;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_HUNTER)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_2_HUNTER;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_KNIGHT)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_2_KNIGHT;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_MONK)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_2_MONK;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_PRIEST)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_2_PRIEST;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ROGUE)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_2_ROGUE;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_SAGE)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_2_SAGE;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_SOUL_LINKER)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_2_SOUL_LINKER;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_SUPER_NOVICE)))
                {
                    // CLASS_1_SUPER_NOVICE is tested here among the CLASS_2 members rather than
                    // with the other CLASS_1 members. Because each test is an exact string match,
                    // its position changes nothing unless its string value equals that of a member
                    // tested earlier.
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_1_SUPER_NOVICE;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_TAEKWON_MASTER)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_2_TAEKWON_MASTER;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_WIZARD)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_2_WIZARD;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ARCH_BISHOP)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_ARCH_BISHOP;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GENETICIST)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_GENETICIST;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GUILLOTINE_CROSS)))
                {
                    // The members from here down to CLASS_WARLOCK are tested in alphabetical order
                    // of their names, apart from the CLASS_T2 group, which sits alphabetically
                    // between CLASS_SURA and CLASS_WANDERER. Adding a class means adding one more
                    // else-if pair anywhere before the final else, with its Tag in the XAML set to
                    // exactly the new member's string value.
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_GUILLOTINE_CROSS;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_KAGEROU)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_KAGEROU;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MAESTRO)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_MAESTRO;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MECHANIC)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_MECHANIC;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_OBORO)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_OBORO;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_RANGER)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_RANGER;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_REVEL)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_REVEL;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ROYAL_GUARD)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_ROYAL_GUARD;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_RUNE_KNIGHT)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_RUNE_KNIGHT;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SHADOW_CHASER)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_SHADOW_CHASER;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SORCERER)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_SORCERER;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SOUL_REAPER)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_SOUL_REAPER;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_STAR_GLADIATOR)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_STAR_GLADIATOR;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE_EX)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE_EX;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SURA)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_SURA;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_ASSASSIN_CROSS)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_T2_ASSASSIN_CROSS;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CHAMPION)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_T2_CHAMPION;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CREATOR)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_T2_CREATOR;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CROWN)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_T2_CROWN;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_GYPSY)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_T2_GYPSY;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_PRIEST)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_PRIEST;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_WIZARD)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_WIZARD;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_LORD_KNIGHT)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_T2_LORD_KNIGHT;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_PALADIN)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_T2_PALADIN;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_PROFESSOR)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_T2_PROFESSOR;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_SNIPER)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_T2_SNIPER;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_STALKER)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_T2_STALKER;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_WHITE_SMITH)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_T2_WHITE_SMITH;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WANDERER)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_WANDERER;
                }
                else if (p_button.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WARLOCK)))
                {
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_WARLOCK;
                }
                else
                {
                    // A Tag that matches no member lands here and yields CLASS_SUMMONER, the same
                    // value its own test further up produces. Once classInfo is built, a real
                    // Summoner choice and an unmatched Tag can no longer be told apart.
                    selected_class = GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER;
                }

                // A fresh object is created on every click rather than reusing the one from an
                // earlier click. It is assigned before the window is looked up or closed, so even
                // if Close throws below, classInfo already holds this selection.
                classInfo = new GlobalRagInfo.RagClassInformation();
                classInfo.SetClassInfo(selected_class);

                // This covers a click handled before Page_Loaded has stored the window.
                // Window.GetWindow walks up from the button to the Window that hosts it. If the
                // page is not inside a Window it returns null, and the Close call below then
                // throws into the empty catch.
                if (parentWindow == null)
                {
                    parentWindow = Window.GetWindow(sender as Button);
                }

                // Closing the host window ends the selection. Any code waiting on the window, such
                // as a ShowDialog call, continues only after this point, with classInfo already
                // assigned.
                parentWindow.Close();
            }
            catch (Exception except)
            {

            }
        }

        /// <summary>
        /// Caches the host window each time the page raises Loaded. WPF can raise Loaded more than
        /// once, for example when the page is shown again, so the cache always points at the window
        /// that hosts the page now. The 'as' cast yields null for a sender that is not a Page.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            parentWindow = Window.GetWindow(sender as Page);
        }
    }
}
