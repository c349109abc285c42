using static GlobalRagInfo;
using System;
using System.Windows;
using System.Windows.Controls;

namespace RagDoram
{
    /// <summary>
    /// Interaction logic for PageClassSelect2M.xaml
    /// </summary>
    public partial class PageClassSelect2M : Page
    {
        private Window parentWindow;
        public RagClassInformation classInfo;

        public PageClassSelect2M()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shared click handler for every button in the grid. It turns the clicked button's Tag
        /// into a class, loads that class's details into classInfo, and then closes the hosting
        /// window so the caller can read classInfo after the dialog returns.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only Buttons are wired to this handler in the XAML, so the cast is expected to
                // succeed.
                Button btnTag = sender as Button;
                // This starting value is always overwritten, because every branch below, including
                // the final else, assigns classTag.
                var classTag = CLASS_INFO.CLASS_0_NOVICE;

                // Tag is set as a string in the XAML, so Equals compares it by value with each
                // class's string value. A button's Tag text must match its class's GetStringValue
                // exactly, including case and spacing (for example "권성" or
                // "소울링커"). The first matching branch wins, so if two classes shared a string
                // value, the earlier one would be chosen.
                if (btnTag.Tag.Equals(CLASS_INFO.CLASS_0_NOVICE.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_0_NOVICE;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_1_ACOLYTE.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_1_ACOLYTE;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_1_ARCHER.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_1_ARCHER;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_1_GUNSLINGER.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_1_GUNSLINGER;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_1_MAGICIAN.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_1_MAGICIAN;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_1_MERCHANT.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_1_MERCHANT;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_1_NINJA.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_1_NINJA;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_1_SWORDMAN.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_1_SWORDMAN;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_1_TAEKWON_KID.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_1_TAEKWON_KID;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_1_THIEF.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_1_THIEF;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_2_ALCHEMIST.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_2_ALCHEMIST;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_2_ASSASSIN.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_2_ASSASSIN;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_2_BARD.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_2_BARD;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_2_BLACK_SMITH.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_2_BLACK_SMITH;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_2_CRUSADER.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_2_CRUSADER;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_2_DANCER.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_2_DANCER;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_2_HUNTER.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_2_HUNTER;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_2_KNIGHT.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_2_KNIGHT;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_2_MONK.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_2_MONK;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_2_PRIEST.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_2_PRIEST;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_2_ROGUE.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_2_ROGUE;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_2_SAGE.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_2_SAGE;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_2_SOUL_LINKER.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_2_SOUL_LINKER;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_1_SUPER_NOVICE.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_1_SUPER_NOVICE;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_2_TAEKWON_MASTER.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_2_TAEKWON_MASTER;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_2_WIZARD.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_2_WIZARD;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_ARCH_BISHOP.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_ARCH_BISHOP;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_GENETICIST.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_GENETICIST;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_GUILLOTINE_CROSS.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_GUILLOTINE_CROSS;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_KAGEROU.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_KAGEROU;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_MAESTRO.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_MAESTRO;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_MECHANIC.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_MECHANIC;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_OBORO.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_OBORO;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_RANGER.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_RANGER;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_REVEL.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_REVEL;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_ROYAL_GUARD.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_ROYAL_GUARD;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_RUNE_KNIGHT.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_RUNE_KNIGHT;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_SHADOW_CHASER.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_SHADOW_CHASER;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_SORCERER.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_SORCERER;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_SOUL_REAPER.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_SOUL_REAPER;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_STAR_GLADIATOR.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_STAR_GLADIATOR;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_SUMMONER.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_SUMMONER;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_SUPER_NOVICE_EX.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_SUPER_NOVICE_EX;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_SURA.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_SURA;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_T2_ASSASSIN_CROSS.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_T2_ASSASSIN_CROSS;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_T2_CHAMPION.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_T2_CHAMPION;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_T2_CREATOR.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_T2_CREATOR;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_T2_CROWN.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_T2_CROWN;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_T2_GYPSY.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_T2_GYPSY;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_T2_HIGH_PRIEST.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_T2_HIGH_PRIEST;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_T2_HIGH_WIZARD.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_T2_HIGH_WIZARD;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_T2_LORD_KNIGHT.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_T2_LORD_KNIGHT;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_T2_PALADIN.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_T2_PALADIN;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_T2_PROFESSOR.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_T2_PROFESSOR;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_T2_SNIPER.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_T2_SNIPER;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_T2_STALKER.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_T2_STALKER;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_T2_WHITE_SMITH.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_T2_WHITE_SMITH;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_WANDERER.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_WANDERER;
                }
                else if (btnTag.Tag.Equals(CLASS_INFO.CLASS_WARLOCK.GetStringValue()))
                {
                    classTag = CLASS_INFO.CLASS_WARLOCK;
                }
                else
                {
                    classTag = CLASS_INFO.CLASS_SUMMONER;
                }
                // classInfo is replaced on every click and filled before the window closes. The
                // caller reads it only after Close, so this order must stay.
                classInfo = new RagClassInformation();
                classInfo.SetClassInfo(classTag);
                // Page_Loaded normally captures the window first. This is a second attempt that
                // takes it from the clicked button, in case Loaded has not set it.
                if (parentWindow == null)
                {
                    parentWindow = Window.GetWindow((DependencyObject)sender);                    
                }
                // Closing the hosting window is what returns control to the code that opened the
                // dialog.
                parentWindow.Close();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Caches the window that hosts this page so a click can close it. GetWindow walks up from
        /// the page to its containing Window.
        /// </summary>
        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            parentWindow = Window.GetWindow((DependencyObject)sender);                                
        }
    }
}
