/*
 * Shows a grid of class buttons inside a dialog window and hands the chosen class back through the
 * public classInfo field. When the page loads, it records the Window that hosts it. Each button
 * click compares the button's Tag text with each class's string value, in a fixed order, until one
 * matches. The click then builds a fresh RagClassInformation for that class and closes the
 * recorded Window. The caller shows the window, waits for it to close and then reads classInfo,
 * which this page never assigns if the window is closed without a button click.
 */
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
        /// <summary>
        /// Holds the Window this page closes after a selection, shared between Page_Loaded and the
        /// click handler. It stays null until one of them runs, and also when the page is not
        /// hosted in a Window, since GetWindow then finds none.
        /// </summary>
        private Window parentWindow;
        /// <summary>
        /// Result of the dialog, written only when a button is clicked and only after a class has
        /// been resolved. A reader can tell a real selection from a window closed some other way by
        /// checking whether this is still null.
        /// </summary>
        public RagClassInformation classInfo;

        /// <summary>
        /// Neither handler is subscribed in this code, so the Loaded and Click wiring comes from
        /// the XAML attributes, and the handler names must keep matching them.
        /// </summary>
        public PageClassSelect2M()
        {
            // Must run before anything else so the buttons, their Tags and the event hookups from
            // the XAML exist by the time the page is shown.
            InitializeComponent();
        }

        /// <summary>
        /// Shared click handler for every button in the grid. It turns the clicked button's Tag
        /// into a class, loads that class's details into classInfo, and then closes the hosting
        /// window so the caller can read classInfo after the dialog returns.
        /// </summary>
        private void button_Click(object sender, RoutedEventArgs e)
        {
            // Any exception in this block is caught and discarded by the empty catch, and Close is
            // skipped. A sender that is not a Button (btn becomes null) or a button whose Tag is
            // null both throw on the first Equals, so the click has no visible effect and the
            // window stays open.
            try
            {
                // Only Buttons are wired to this handler in the XAML, so the cast is expected to
                // succeed.
                Button btn = sender as Button;
                // This starting value is always overwritten, because every branch below, including
                // the final else, assigns classType.
                var classType = CLASS_INFO.CLASS_0_NOVICE;

                // Tag is set as a string in the XAML, so Equals compares it by value with each
                // class's string value. A button's Tag text must match its class's GetStringValue
                // exactly, including case and spacing (for example "권성" or
                // "소울링커"). The first matching branch wins, so if two classes shared a string
                // value, the earlier one would be chosen.
                if (btn.Tag.Equals(CLASS_INFO.CLASS_0_NOVICE.GetStringValue()))
                {
                    // Example: a button whose Tag equals the novice string value matches this
                    // first test, and none of the later comparisons run.
                    classType = CLASS_INFO.CLASS_0_NOVICE;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_1_ACOLYTE.GetStringValue()))
                {
                    // Each test calls GetStringValue again, on every click. A button near the end
                    // of the chain, such as Warlock, runs all 59 comparisons before it matches.
                    classType = CLASS_INFO.CLASS_1_ACOLYTE;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_1_ARCHER.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_1_ARCHER;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_1_GUNSLINGER.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_1_GUNSLINGER;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_1_MAGICIAN.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_1_MAGICIAN;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_1_MERCHANT.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_1_MERCHANT;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_1_NINJA.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_1_NINJA;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_1_SWORDMAN.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_1_SWORDMAN;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_1_TAEKWON_KID.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_1_TAEKWON_KID;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_1_THIEF.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_1_THIEF;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_2_ALCHEMIST.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_2_ALCHEMIST;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_2_ASSASSIN.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_2_ASSASSIN;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_2_BARD.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_2_BARD;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_2_BLACK_SMITH.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_2_BLACK_SMITH;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_2_CRUSADER.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_2_CRUSADER;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_2_DANCER.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_2_DANCER;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_2_HUNTER.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_2_HUNTER;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_2_KNIGHT.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_2_KNIGHT;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_2_MONK.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_2_MONK;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_2_PRIEST.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_2_PRIEST;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_2_ROGUE.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_2_ROGUE;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_2_SAGE.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_2_SAGE;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_2_SOUL_LINKER.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_2_SOUL_LINKER;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_1_SUPER_NOVICE.GetStringValue()))
                {
                    // This entry sits among the second-class entries, but only the string value
                    // decides the match. Its position matters only if another class had the same
                    // string value.
                    classType = CLASS_INFO.CLASS_1_SUPER_NOVICE;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_2_TAEKWON_MASTER.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_2_TAEKWON_MASTER;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_2_WIZARD.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_2_WIZARD;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_ARCH_BISHOP.GetStringValue()))
                {
                    // A new class needs two things: a branch like this one placed anywhere before
                    // the final else, and a button whose Tag equals that class's string value.
                    // Without the branch, the new button falls through to CLASS_SUMMONER.
                    classType = CLASS_INFO.CLASS_ARCH_BISHOP;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_GENETICIST.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_GENETICIST;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_GUILLOTINE_CROSS.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_GUILLOTINE_CROSS;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_KAGEROU.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_KAGEROU;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_MAESTRO.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_MAESTRO;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_MECHANIC.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_MECHANIC;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_OBORO.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_OBORO;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_RANGER.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_RANGER;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_REVEL.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_REVEL;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_ROYAL_GUARD.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_ROYAL_GUARD;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_RUNE_KNIGHT.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_RUNE_KNIGHT;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_SHADOW_CHASER.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_SHADOW_CHASER;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_SORCERER.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_SORCERER;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_SOUL_REAPER.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_SOUL_REAPER;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_STAR_GLADIATOR.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_STAR_GLADIATOR;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_SUMMONER.GetStringValue()))
                {
                    // A Tag that matches Summoner stops here after 42 comparisons. The final else
                    // gives the same CLASS_SUMMONER for any unmatched Tag, so the two cases look
                    // the same in classInfo.
                    classType = CLASS_INFO.CLASS_SUMMONER;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_SUPER_NOVICE_EX.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_SUPER_NOVICE_EX;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_SURA.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_SURA;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_T2_ASSASSIN_CROSS.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_T2_ASSASSIN_CROSS;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_T2_CHAMPION.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_T2_CHAMPION;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_T2_CREATOR.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_T2_CREATOR;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_T2_CROWN.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_T2_CROWN;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_T2_GYPSY.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_T2_GYPSY;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_T2_HIGH_PRIEST.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_T2_HIGH_PRIEST;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_T2_HIGH_WIZARD.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_T2_HIGH_WIZARD;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_T2_LORD_KNIGHT.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_T2_LORD_KNIGHT;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_T2_PALADIN.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_T2_PALADIN;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_T2_PROFESSOR.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_T2_PROFESSOR;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_T2_SNIPER.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_T2_SNIPER;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_T2_STALKER.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_T2_STALKER;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_T2_WHITE_SMITH.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_T2_WHITE_SMITH;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_WANDERER.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_WANDERER;
                }
                else if (btn.Tag.Equals(CLASS_INFO.CLASS_WARLOCK.GetStringValue()))
                {
                    classType = CLASS_INFO.CLASS_WARLOCK;
                }
                else
                {
                    // Reached when the Tag matches none of the strings above, for example a Tag
                    // that differs only in case or spacing. Such a button quietly acts like the
                    // Summoner button, with no error.
                    classType = CLASS_INFO.CLASS_SUMMONER;
                }
                // classInfo is replaced on every click and filled before the window closes. The
                // caller reads it only after Close, so this order must stay.
                classInfo = new RagClassInformation();
                // classInfo is assigned before this call. If SetClassInfo throws, the field keeps
                // the new, partly filled object, and the catch skips Close, so the window stays
                // open.
                classInfo.SetClassInfo(classType);
                // Page_Loaded normally captures the window first. This is a second attempt that
                // takes it from the clicked button, in case Loaded has not set it.
                if (parentWindow == null)
                {
                    // Walks up from the clicked button to its containing Window. If none exists,
                    // this stays null, and the Close call below throws into the catch, so nothing
                    // closes.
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
            // Here sender is the page itself, so this finds the Window that hosts the page. If
            // Loaded fires again after the page is re-hosted, the reference is updated to the
            // current host.
            parentWindow = Window.GetWindow((DependencyObject)sender);                                
        }
    }
}
