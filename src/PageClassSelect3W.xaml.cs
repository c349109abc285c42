/*
 * Lets the user pick a character class from a page of buttons and passes the choice back through a
 * public field before closing the host window. A click compares the button's Tag with the string
 * value of each listed class enum member in turn. The first match picks the class, and a Tag that
 * matches none falls back to the summoner class. The chosen class is wrapped in a new
 * RagClassInformation and stored in classInfo. Then the window cached at load time, or found from
 * the button if none was cached, is closed; any exception during the click is swallowed and the
 * window stays open.
 */
namespace RagDoram {
    using System;
    using System.Windows;
    using System.Windows.Controls;

    public partial class PageClassSelect3W : Page
    {
        /// <summary>
        /// Host window cached by Page_Loaded so that button_Click can close it. It stays null until
        /// Loaded fires or a click finds the window itself.
        /// </summary>
        Window parentWindow;
        /// <summary>
        /// Holds the selection. It is null until a click gets past the Tag chain, and each later
        /// click replaces it with a new object. It is assigned before the window closes, so code
        /// holding this page can read it once the window is gone.
        /// </summary>
        public GlobalRagInfo.RagClassInformation classInfo;

        /// <summary>
        /// Only builds the XAML content. The host window is not known yet, so Page_Loaded picks it
        /// up.
        /// </summary>
        public PageClassSelect3W()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared Click handler for the class buttons. It maps the clicked button's Tag to a class,
        /// records it in classInfo and closes the host window, in that order, so classInfo is
        /// already set by the time the window closes.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Every failure in the handler ends in the empty catch below. That includes a sender
            // that is not a Button, a null Tag, an exception from GetStringValue or SetClassInfo,
            // and no host window. The click then has no visible effect and the window stays open.
            try
            {
                // The as cast gives null for a sender that is not a Button, so the first b.Tag
                // access throws and control goes to the catch.
                Button b = (sender as Button);


                // Every branch of the chain below assigns classType, including the final else.
                GlobalRagInfo.CLASS_INFO classType = GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE;

                // Tag comes from XAML as a string, so Equals does an exact, case-sensitive
                // comparison. A Tag must match the class's string value character for character,
                // spaces included. For example, "룬나이트" matches only a value written exactly
                // that way.
                if ( b.Tag.Equals( GlobalRagInfo.StringEnum.GetStringValue( GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE)))
                {
                    // The chain runs top to bottom and stops at the first match, so if two members
                    // ever shared a string value, the earlier branch would win. A new class needs
                    // both a branch here and a button whose Tag holds exactly the matching string.
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_0_NOVICE;
                } 
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_ACOLYTE)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_ACOLYTE;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_ARCHER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_ARCHER;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_GUNSLINGER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_GUNSLINGER;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_MAGICIAN)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_MAGICIAN;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_MERCHANT)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_MERCHANT;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_NINJA)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_NINJA;
                } 
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_SWORDMAN)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_SWORDMAN;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_TAEKWON_KID)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_TAEKWON_KID;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_THIEF)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_THIEF;
                }

                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ALCHEMIST)))
                {
                    // The branches are grouped by the prefix of the member names. The grouping has
                    // no effect on the result except through first-match precedence.
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_ALCHEMIST;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ASSASSIN)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_ASSASSIN;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_BARD)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_BARD;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_BLACK_SMITH)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_BLACK_SMITH;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_CRUSADER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_CRUSADER;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_DANCER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_DANCER;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_HUNTER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_HUNTER;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_KNIGHT)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_KNIGHT;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_MONK)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_MONK;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_PRIEST)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_PRIEST;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_ROGUE)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_ROGUE;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_SAGE)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_SAGE;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_SOUL_LINKER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_SOUL_LINKER;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_1_SUPER_NOVICE)))
                {
                    // CLASS_1_SUPER_NOVICE is tested among the CLASS_2 members rather than with
                    // the other CLASS_1 ones. As with every branch, its position matters only if
                    // its string value equals one tested earlier.
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_1_SUPER_NOVICE;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_TAEKWON_MASTER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_TAEKWON_MASTER;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_2_WIZARD)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_2_WIZARD;
                }

                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ARCH_BISHOP)))
                {
                    // Members from here on have no numeric prefix in their names but are matched
                    // in the same way.
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_ARCH_BISHOP;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GENETICIST)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_GENETICIST;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_GUILLOTINE_CROSS)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_GUILLOTINE_CROSS;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_KAGEROU)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_KAGEROU;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MAESTRO)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_MAESTRO;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_MECHANIC)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_MECHANIC;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_OBORO)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_OBORO;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_RANGER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_RANGER;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_REVEL)))
                {
                    // The button for this member has the Tag "리벨리온", CLASS_REVEL's string
                    // value.
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_REVEL;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_ROYAL_GUARD)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_ROYAL_GUARD;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_RUNE_KNIGHT)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_RUNE_KNIGHT;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SHADOW_CHASER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_SHADOW_CHASER;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SORCERER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_SORCERER;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SOUL_REAPER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_SOUL_REAPER;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_STAR_GLADIATOR)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_STAR_GLADIATOR;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE_EX)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_SUPER_NOVICE_EX;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_SURA)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_SURA;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_ASSASSIN_CROSS)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_ASSASSIN_CROSS;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CHAMPION)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_CHAMPION;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CREATOR)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_CREATOR;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_CROWN)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_CROWN;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_GYPSY)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_GYPSY;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_PRIEST)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_PRIEST;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_WIZARD)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_HIGH_WIZARD;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_LORD_KNIGHT)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_LORD_KNIGHT;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_PALADIN)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_PALADIN;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_PROFESSOR)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_PROFESSOR;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_SNIPER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_SNIPER;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_STALKER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_STALKER;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_T2_WHITE_SMITH)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_T2_WHITE_SMITH;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WANDERER)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_WANDERER;
                }
                else if (b.Tag.Equals(GlobalRagInfo.StringEnum.GetStringValue(GlobalRagInfo.CLASS_INFO.CLASS_WARLOCK)))
                {
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_WARLOCK;
                }
                else
                {
                    // This else catches any Tag that matches none of the strings above. That
                    // includes a Tag that is not a string, because Equals on such an object
                    // reports it unequal to every string. Such a Tag selects CLASS_SUMMONER, the
                    // same class its own branch picks, so a misspelled Tag shows up as a summoner
                    // selection rather than as an error.
                    classType = GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER;
                }

                // Each click creates a fresh object, so an earlier selection is never changed in
                // place. The object is assigned before SetClassInfo runs. If SetClassInfo throws,
                // classInfo holds the new object with no class applied, and the window stays open.
                classInfo = new GlobalRagInfo.RagClassInformation();
                classInfo.SetClassInfo(classType);

                // Page_Loaded normally sets parentWindow. This lookup covers a click that arrives
                // while it is still null, walking up from the clicked button to its window.
                if (parentWindow == null)
                {
                    parentWindow = Window.GetWindow(sender as DependencyObject);
                }
                // If no window hosts the page, GetWindow returns null and this call throws into
                // the catch. By then classInfo has already been set.
                parentWindow.Close();
            }
            catch ( Exception)
            {
                
            }
        
        }

        /// <summary>
        /// Caches the window that hosts the page once the page is loaded, so the click handler does
        /// not have to look it up on every click.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // When the page is shown inside a window, GetWindow walks up the element tree to that
            // window. Each later Loaded event refreshes the cached reference.
            parentWindow = Window.GetWindow(sender as DependencyObject);
        }
    }
}
