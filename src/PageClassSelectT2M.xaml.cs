/*
 * Lets the user pick a character class by clicking a button, then records the choice and closes
 * the hosting window. The clicked button's Tag is compared against the string that
 * GlobalRagInfo.StringEnum.GetStringValue returns for each GlobalRagInfo.CLASS_INFO member. A new
 * GlobalRagInfo.RagClassInformation is built from the matching member and stored in the public
 * classInfo field. Page_Loaded caches the hosting window in parentWindow, and button_Click looks
 * it up from the clicked button if that cache is still null. Code that opened the window can read
 * classInfo once the window has closed; the field stays null until a click gets as far as creating
 * it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace RagDoram
{
    /// <summary>
    /// PageClassSelectT2M.xaml 的互動邏輯
    /// </summary>
    public partial class PageClassSelectT2M : Page
    {
        /// <summary>
        /// The window that hosts this page, cached so each click can close it. It is null until
        /// Page_Loaded has run or a click has looked it up itself.
        /// </summary>
        private Window parentWindow;

        /// <summary>
        /// The result of the selection, read from outside the page. Every click that gets through
        /// the matching chain assigns a new object here, replacing any earlier one. Because it is
        /// set before the window is closed, code that waits for the window to close sees the
        /// selection that closed it.
        /// </summary>
        public GlobalRagInfo.RagClassInformation classInfo;

        /// <summary>
        /// InitializeComponent loads the page's XAML markup and connects its named elements and
        /// event handlers, so nothing here can reach the buttons before it has run.
        /// </summary>
        public PageClassSelectT2M()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Maps the clicked button's Tag to a class, stores the result in classInfo and closes the
        /// host window. The whole body sits in a try whose catch is empty. Any exception therefore
        /// ends the handler quietly, for example a sender that is not a Button or a null Tag. No
        /// error is shown, the window stays open, and classInfo keeps its earlier value unless the
        /// exception came after its assignment.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The as-cast yields null rather than throwing when sender is not a Button; the
                // next line then throws NullReferenceException, which lands in the empty catch.
                Button buttonSender = sender as Button;
                // Tag is typed object, so the comparisons below go through virtual Equals. A
                // string Tag compares by text, while an int or other non-string Tag compares
                // unequal to each string and ends in the final else.
                var stringValue = buttonSender.Tag;
                // Every branch of the chain below, including the final else, overwrites this
                // starting value, so it never decides the result.
                GlobalRagInfo.CLASS_INFO classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE;
                // Tests run in order and the first match wins, each comparing the Tag with the
                // string GetStringValue returns for one enum member. Example: a Tag equal to the
                // string for CLASS_1_ARCHER fails the CLASS_0_NOVICE and CLASS_1_ACOLYTE tests and
                // matches the third. That sets classInfoValue to CLASS_1_ARCHER and skips every
                // later test. If two members ever yielded the same string, only the earlier one
                // here could be selected.
                if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_ACOLYTE)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_1_ACOLYTE;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_ARCHER)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_1_ARCHER;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_GUNSLINGER)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_1_GUNSLINGER;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_MAGICIAN)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_1_MAGICIAN;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_MERCHANT)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_1_MERCHANT;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_NINJA)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_1_NINJA;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_SWORDMAN)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_1_SWORDMAN;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_TAEKWON_KID)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_1_TAEKWON_KID;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_THIEF)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_1_THIEF;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ALCHEMIST)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_2_ALCHEMIST;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ASSASSIN)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_2_ASSASSIN;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_BARD)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_2_BARD;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_BLACK_SMITH)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_2_BLACK_SMITH;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_CRUSADER)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_2_CRUSADER;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_DANCER)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_2_DANCER;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_HUNTER)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_2_HUNTER;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_KNIGHT)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_2_KNIGHT;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_MONK)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_2_MONK;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_PRIEST)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_2_PRIEST;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ROGUE)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_2_ROGUE;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_SAGE)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_2_SAGE;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_SOUL_LINKER)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_2_SOUL_LINKER;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_SUPER_NOVICE)))
                {
                    // CLASS_1_SUPER_NOVICE is tested here among the second-tier members rather
                    // than beside the other CLASS_1_ members. Since the first match wins, its
                    // position only matters if its string equals another member's.
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_1_SUPER_NOVICE;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_TAEKWON_MASTER)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_2_TAEKWON_MASTER;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_WIZARD)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_2_WIZARD;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ARCH_BISHOP)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_ARCH_BISHOP;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GENETICIST)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_GENETICIST;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GUILLOTINE_CROSS)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_GUILLOTINE_CROSS;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_KAGEROU)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_KAGEROU;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MAESTRO)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_MAESTRO;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MECHANIC)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_MECHANIC;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_OBORO)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_OBORO;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_RANGER)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_RANGER;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_REVEL)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_REVEL;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ROYAL_GUARD)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_ROYAL_GUARD;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_RUNE_KNIGHT)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_RUNE_KNIGHT;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SHADOW_CHASER)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_SHADOW_CHASER;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SORCERER)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_SORCERER;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SOUL_REAPER)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_SOUL_REAPER;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_STAR_GLADIATOR)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_STAR_GLADIATOR;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER)))
                {
                    // CLASS_SUMMONER is matched explicitly here and is also the fallback in the
                    // final else. A Tag naming this class and a Tag matching nothing in the chain
                    // therefore give the same result.
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE_EX)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE_EX;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SURA)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_SURA;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_ASSASSIN_CROSS)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_T2_ASSASSIN_CROSS;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CHAMPION)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_T2_CHAMPION;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CREATOR)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_T2_CREATOR;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CROWN)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_T2_CROWN;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_GYPSY)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_T2_GYPSY;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_PRIEST)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_PRIEST;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_WIZARD)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_WIZARD;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_LORD_KNIGHT)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_T2_LORD_KNIGHT;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_PALADIN)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_T2_PALADIN;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_PROFESSOR)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_T2_PROFESSOR;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_SNIPER)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_T2_SNIPER;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_STALKER)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_T2_STALKER;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_WHITE_SMITH)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_T2_WHITE_SMITH;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WANDERER)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_WANDERER;
                }
                else if (stringValue.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WARLOCK)))
                {
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_WARLOCK;
                }
                else
                {
                    // Reached when the Tag matches none of the strings tested above. The click is
                    // then recorded as CLASS_SUMMONER rather than rejected, and the window still
                    // closes.
                    classInfoValue = GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER;
                }

                // A fresh RagClassInformation is created on each click rather than reusing the
                // previous one, so this code leaves alone any object a caller took from an earlier
                // click.
                classInfo = new GlobalRagInfo.RagClassInformation();
                // SetClassInfo fills the new object from the chosen enum member. classInfo already
                // points at that object, so if this call throws, the catch leaves classInfo
                // holding an object whose setup did not finish, and the window stays open.
                classInfo.SetClassInfo(classInfoValue);

                // parentWindow is normally set by Page_Loaded; this lookup covers a click handled
                // before that cached value exists or after it came back null.
                if (parentWindow == null)
                {
                    // Window.GetWindow walks up from the button to its hosting Window and returns
                    // null when there is none. A null here makes the Close call throw, which the
                    // empty catch absorbs, so nothing is closed.
                    parentWindow = Window.GetWindow(sender as Button);
                }

                // Closing comes last so that classInfo is already set when the window's Closing
                // and Closed events run, and when any ShowDialog call that opened the window
                // returns.
                parentWindow.Close();
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Handles the page's Loaded event. By then the page is part of the visual tree, so the
        /// lookup below can find its hosting Window.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // sender is cast with as, so a non-Page sender becomes null and Window.GetWindow then
            // throws ArgumentNullException, with no try block here to catch it. A null result from
            // the lookup itself is tolerated, because button_Click repeats the lookup when
            // parentWindow is null.
            parentWindow = Window.GetWindow(sender as Page);
        }
    }
}
