/*
 * Simulates how six character attributes and a base level spend and earn a shared pool of status
 * points, with all simulated state kept in the page's TextBlocks. Page_Loaded seeds two database
 * tables from built-in defaults and reads them back into two band lists: level bands give the
 * points gained per level, and attribute bands give the cost of each raise. The attribute and
 * base-level handlers parse the shown text, ask CalculateStatusChanged or
 * CalculateStatusPointByLevelChanged for a new value and a signed point delta, then write the
 * value, the adjusted pool and, for attributes, the cost of the next raise. Both calculators read
 * their limits from CurrentClassInfo, so that field must hold the new class before SetAllData or
 * any calculator runs. Picking a class resets the page through SetAllData, while the gender toggle
 * only swaps the portrait and writes the gender into the class info.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Win32;

namespace RagDoram
{
    public partial class PageStatusSimulator : Page
    {
        #region member variable
        /// <summary>
        /// Class whose MinLevelBoundary, MaxLevelBoundary, MinStatusBoundary and MaxStatusBoundary
        /// bound every calculation on this page; it is replaced by a pick in the character dialog,
        /// and its isMan is overwritten by SetImageData when the gender toggle changes.
        /// </summary>
        private GlobalRagInfo.RagClassInformation CurrentClassInfo = new GlobalRagInfo.RagClassInformation(GlobalRagInfo.CLASS_INFO.CLASS_SUMMONER);
        /// <summary>
        /// Storage that the two band tables are created in, filled from the defaults and read back
        /// from; only Page_Loaded and the table helpers below use it.
        /// </summary>
        private SQLiteWrapHelper db = new SQLiteWrapHelper(string.Empty);
        /// <summary>
        /// Level bands, each giving the points earned per level inside its level range; this list
        /// stays empty until LoadStatusPointInfo replaces it, and while it is empty, level changes
        /// move the level but add or remove no points.
        /// </summary>
        private List<GlobalRagInfo.RagStatusPointInfo> StatusPoint = new List<GlobalRagInfo.RagStatusPointInfo>();
        /// <summary>
        /// Attribute cost bands, each giving what one raise costs inside its attribute range; while
        /// this list is empty every raise costs 0 and FindStatusWeight returns 0.
        /// </summary>
        private List<GlobalRagInfo.RagStatusPointWeightInfo> StatusPointWeight = new List<GlobalRagInfo.RagStatusPointWeightInfo>();
        /// <summary>
        /// Mirrors the gender toggle, true while it is unchecked; it is handed to the character
        /// dialog and copied into the class info by SetImageData.
        /// </summary>
        private Boolean IsGenderMan = true;
        #endregion

        #region Initialize
        /// <summary>
        /// InitializeComponent has to run before InitData, because InitData writes to named
        /// controls that only exist once the markup has been loaded.
        /// </summary>
        public PageStatusSimulator()
        {
            InitializeComponent();
            InitData();            
        }

        /// <summary>
        /// Hides the job level panel and fills every field from the starting class; it runs from
        /// the constructor, before Page_Loaded has loaded the band lists, so the level gains summed
        /// here come from whatever StatusPoint holds at that moment.
        /// </summary>
        public void InitData()
        {
            try
            {
                // Hidden keeps the panel's layout space reserved, unlike Collapsed, so the
                // surrounding controls do not shift.
                panel_job_level.Visibility = Visibility.Hidden;
                // Passing CurrentClassInfo itself keeps the class being shown and the class whose
                // limits the calculators read the same object.
                SetAllData(this.CurrentClassInfo);
            }
            catch (Exception /*exception*/)
            {

            }
        }
        #endregion

        #region loaded
        /// <summary>
        /// Each of the four helpers catches its own exceptions, so a failure in table creation or
        /// insertion still lets the later loads run; the outer try only guards anything they let
        /// through.
        /// </summary>
        private void Page_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The tables are created and filled first; a repeat insert fails on the primary
                // key and adds nothing.
                InitStatusPointTableData();
                InitStatusPointWeightTableData();
                // Both loads replace the lists wholesale, and every calculator reads the lists at
                // click time, so clicks made after this point use the new bands without any
                // further wiring.
                LoadStatusPointInfo();
                LoadStatusPointWeightInfo();
            }
            catch (Exception /*exception*/)
            {

            }
        }
        #endregion

        #region button click
        /// <summary>
        /// Lowers Str by 1, or by 10 while either Shift key is held, and refunds points to the
        /// pool; a decrease never goes below the class MinStatusBoundary, so at the minimum the
        /// click leaves the value and the pool unchanged.
        /// </summary>
        private void ButtonStrDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If either text is not an integer, Convert throws before any text has been
                // written, and the catch leaves the whole page as it was.
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Str.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                // The keyboard state is polled at click time rather than read from the event
                // arguments, so the Shift state is whatever it is when the handler runs.
                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, false);
                }
                else
                {
                    // CalculateStatusChanged returns a new value and a signed delta; on a decrease
                    // the delta is zero or positive, so adding it to the pool is a refund.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, false);
                }

                textBlock_Str.Text = statusChanged.CurrentStatus.ToString();
                // The pool is recomputed from the parsed text plus the delta, not from a field, so
                // the TextBlock itself is the only record of the remaining points.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_StrWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Raises Str by 1, or by 10 with Shift; each step is charged the cost band of the value it
        /// starts from, so with a band costing 2 across values 1 to 10, a Shift click from 1 gives
        /// 11 and lowers the pool by 20.
        /// </summary>
        private void ButtonStrIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Str and the pool are both read before the calculation so the delta can be
                // applied to the pool value that was on screen when the click arrived.
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Str.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // With Shift held the step count is 10, but the calculator stops early at
                    // MaxStatusBoundary, so three below the maximum a Shift click moves only three
                    // steps and charges only three costs.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, true);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, true);
                }

                textBlock_Str.Text = statusChanged.CurrentStatus.ToString();
                // The delta from an increase is zero or negative, so adding it here deducts the
                // cost of the raises from the pool.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_StrWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Agi counterpart of ButtonStrDecrease_Click: the same parse, Shift step, refund and cost
        /// refresh, applied to the Agi value and its cost text.
        /// </summary>
        private void ButtonAgiDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the Agi text and the shared pool are read; the other attributes play no
                // part in the cost of changing Agi.
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Agi.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Ten steps with Shift; each step first drops the value by one and then
                    // refunds the cost band of the lowered value, mirroring what the raise from
                    // that value charged.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, false);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, false);
                }

                textBlock_Agi.Text = statusChanged.CurrentStatus.ToString();
                // The refund returns to the same pool that every attribute and the base level draw
                // from.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_AgiWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Agi counterpart of ButtonStrIncrease_Click; the value moves up to MaxStatusBoundary and
        /// the pool pays the cost band of each starting value.
        /// </summary>
        private void ButtonAgiIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Agi.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // If no cost band contains a value, that step still raises Agi but charges
                    // nothing for it.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, true);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, true);
                }

                textBlock_Agi.Text = statusChanged.CurrentStatus.ToString();
                // The displayed value comes from the calculator, not from adding the step count,
                // so an early stop at the class maximum is reflected exactly.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_AgiWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Vit counterpart of the decrease handlers above: parse, choose a 1 or 10 step from Shift,
        /// refund and rewrite the Vit value, the pool and the Vit cost text.
        /// </summary>
        private void ButtonVitDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The Vit text is taken as the starting value; values outside the class range are
                // not corrected here, only stepped from.
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Vit.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, false);
                }
                else
                {
                    // Without Shift a single step is tried; at MinStatusBoundary it is skipped and
                    // the delta stays zero.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, false);
                }

                textBlock_Vit.Text = statusChanged.CurrentStatus.ToString();
                // A zero delta from a blocked decrease rewrites the pool with the same number it
                // already showed.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_VitWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Vit counterpart of the increase handlers, drawing the cost of each raise from the shared
        /// pool.
        /// </summary>
        private void ButtonVitIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Parsing happens inside the try so a malformed value in either text aborts the
                // click before any field changes.
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Vit.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // The calculator is given the value as shown, so a Shift raise from 95 toward
                    // a class maximum of 99 would take four steps and charge four costs.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, true);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, true);
                }

                textBlock_Vit.Text = statusChanged.CurrentStatus.ToString();
                // The new pool is written before the cost text, and both rely on the same
                // calculator result.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_VitWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Int counterpart of the decrease handlers; the refund for each step is the cost band of
        /// the value after that step.
        /// </summary>
        private void ButtonIntDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Int is read from its own TextBlock; nothing else on the page stores the
                // attribute values.
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Int.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Shift asks for ten decrements; fewer happen when the value reaches
                    // MinStatusBoundary first.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, false);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, false);
                }

                textBlock_Int.Text = statusChanged.CurrentStatus.ToString();
                // The pool grows by exactly the sum of the refunds that actually happened, not by
                // ten times one cost.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_IntWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Int counterpart of the increase handlers; each step costs the band of the value before
        /// it moves up.
        /// </summary>
        private void ButtonIntIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Conversion failures are swallowed by the catch, so a click on a malformed value
                // has no visible effect.
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Int.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Ten raises with Shift, each charged separately, so a Shift raise that
                    // crosses a band edge mixes the costs of both bands.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, true);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, true);
                }

                textBlock_Int.Text = statusChanged.CurrentStatus.ToString();
                // Any remaining point count, including a drop below zero, is written back as
                // computed.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_IntWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Dex counterpart of the decrease handlers, refunding into the shared pool and refreshing
        /// the Dex cost text.
        /// </summary>
        private void ButtonDexDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The Dex value and the pool are parsed first because every later step depends on
                // both.
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Dex.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Each of the ten possible steps stops once the value is no longer above
                    // MinStatusBoundary.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, false);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, false);
                }

                textBlock_Dex.Text = statusChanged.CurrentStatus.ToString();
                // The Dex text receives the calculator's final value, which may be less than ten
                // below the starting value.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_DexWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Dex counterpart of the increase handlers; the value is raised up to MaxStatusBoundary at
        /// the cost of the band each step starts from.
        /// </summary>
        private void ButtonDexIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reading both texts here keeps the click self-contained; nothing from a previous
                // click is cached.
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Dex.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // With Shift the calculator is asked for ten raises and returns how far it
                    // really got.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, true);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, true);
                }

                textBlock_Dex.Text = statusChanged.CurrentStatus.ToString();
                // Adding the non-positive delta deducts what the raises cost from the pool on
                // screen.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_DexWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Luk counterpart of the decrease handlers, using the same step rules and the same shared
        /// pool.
        /// </summary>
        private void ButtonLukDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The Luk text is the current attribute value; the shared pool is read beside it.
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Luk.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Ten refunds with Shift, each taken from the band of the value just reached.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, false);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, false);
                }

                textBlock_Luk.Text = statusChanged.CurrentStatus.ToString();
                // The refunded points become available to every other attribute at once, since all
                // handlers read this same TextBlock.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_LukWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Luk counterpart of the increase handlers; each raise is charged before the value moves,
        /// so the cost text written afterwards shows the price of the following raise.
        /// </summary>
        private void ButtonLukIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both parses happen before the calculation so a failure leaves Luk and the pool
                // untouched.
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Luk.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Shift widens the step to ten; the class maximum can still cut it short.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, true);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, true);
                }

                textBlock_Luk.Text = statusChanged.CurrentStatus.ToString();
                // The pool reflects only the raises that actually happened, not the ten that were
                // requested.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_LukWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*exception*/)
            {

            }
        }
        /// <summary>
        /// Left button raises Str, matching ButtonStrIncrease_Click step for step, including the
        /// Shift step of 10.
        /// </summary>
        private void Button_StrMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Str.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // The mouse path uses the same calculator as the button path, so a left click
                    // and an increase button click give identical results.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, true);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, true);
                }

                textBlock_Str.Text = statusChanged.CurrentStatus.ToString();
                // The pool is updated with the negative delta of the raises made.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_StrWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*ex*/)
            {
                // The catch only ends the handler; e.Handled is never set, so the mouse event
                // keeps routing to parent elements either way.
                return;
            }
        }

        /// <summary>
        /// Right button lowers Str, matching ButtonStrDecrease_Click, with refunds added back to
        /// the pool.
        /// </summary>
        private void Button_StrMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Str.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Ten decrements with Shift, stopping at MinStatusBoundary.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, false);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, false);
                }

                textBlock_Str.Text = statusChanged.CurrentStatus.ToString();
                // A positive delta from the lowered attribute is added to the pool here.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_StrWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*ex*/)
            {
                // Leaves the handler with nothing written when parsing fails; the event is not
                // marked handled.
                return;
            }
        }

        /// <summary>
        /// Left button raises Agi, the mouse twin of ButtonAgiIncrease_Click.
        /// </summary>
        private void Button_AgiMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Agi.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Shift chooses ten raises, each charged the band of its starting value.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, true);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, true);
                }

                textBlock_Agi.Text = statusChanged.CurrentStatus.ToString();
                // The pool drops by the summed cost of the raises made.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_AgiWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*ex*/)
            {
                // Any exception ends the handler early; the fields already written stay written.
                return;
            }
        }

        /// <summary>
        /// Right button lowers Agi, the mouse twin of ButtonAgiDecrease_Click.
        /// </summary>
        private void Button_AgiMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Agi.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // With Shift up to ten decrements, each refunding the band of the lowered
                    // value.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, false);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, false);
                }

                textBlock_Agi.Text = statusChanged.CurrentStatus.ToString();
                // The refund returns to the shared pool.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_AgiWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*ex*/)
            {
                return;
            }
        }

        /// <summary>
        /// Left button raises Vit, matching the Vit increase button.
        /// </summary>
        private void Button_VitMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Vit.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Ten raises with Shift, cut short at MaxStatusBoundary.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, true);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, true);
                }

                textBlock_Vit.Text = statusChanged.CurrentStatus.ToString();
                // Writes back the pool after the raise cost is deducted.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_VitWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*ex*/)
            {
                return;
            }
        }

        /// <summary>
        /// Right button lowers Vit, matching the Vit decrease button.
        /// </summary>
        private void Button_VitMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Vit.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Ten decrements with Shift; a value already at MinStatusBoundary yields a
                    // zero delta.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, false);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, false);
                }

                textBlock_Vit.Text = statusChanged.CurrentStatus.ToString();
                // Adds the refund for the lowered Vit to the pool.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_VitWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*ex*/)
            {
                return;
            }
        }

        /// <summary>
        /// Left button raises Int, matching the Int increase button.
        /// </summary>
        private void Button_IntMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Int.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Shift raises by up to ten, each step priced from its own band.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, true);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, true);
                }

                textBlock_Int.Text = statusChanged.CurrentStatus.ToString();
                // The pool shows what is left after the Int raises.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_IntWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*ex*/)
            {
                return;
            }
        }

        /// <summary>
        /// Right button lowers Int, matching the Int decrease button.
        /// </summary>
        private void Button_IntMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Int.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Up to ten decrements with Shift, refunding each step.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, false);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, false);
                }

                textBlock_Int.Text = statusChanged.CurrentStatus.ToString();
                // Adds the Int refund back to the pool.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_IntWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*ex*/)
            {
                return;
            }
        }

        /// <summary>
        /// Left button raises Dex, matching the Dex increase button.
        /// </summary>
        private void Button_DexMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Dex.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Ten raises with Shift unless the class maximum is reached first.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, true);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, true);
                }

                textBlock_Dex.Text = statusChanged.CurrentStatus.ToString();
                // Deducts the summed Dex raise cost from the pool.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_DexWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*ex*/)
            {
                return;
            }
        }

        /// <summary>
        /// Right button lowers Dex, matching the Dex decrease button.
        /// </summary>
        private void Button_DexMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Dex.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Ten decrements with Shift, stopping at MinStatusBoundary.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, false);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, false);
                }

                textBlock_Dex.Text = statusChanged.CurrentStatus.ToString();
                // Adds the Dex refund back to the pool.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_DexWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*ex*/)
            {
                return;
            }
        }

        /// <summary>
        /// Left button raises Luk, matching the Luk increase button.
        /// </summary>
        private void Button_LukMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Luk.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Shift raises Luk by up to ten steps.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, true);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, true);
                }

                textBlock_Luk.Text = statusChanged.CurrentStatus.ToString();
                // Deducts the summed Luk raise cost from the pool.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_LukWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*ex*/)
            {
                return;
            }
        }

        /// <summary>
        /// Right button lowers Luk, matching the Luk decrease button.
        /// </summary>
        private void Button_LukMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Int32 CurrentStatus = Convert.ToInt32(textBlock_Luk.Text);
                Int32 CurrentStatusPoint = Convert.ToInt32(textBlock_StatusPoint.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Ten decrements with Shift, each refunding the band of the lowered value.
                    statusChanged = CalculateStatusChanged(CurrentStatus, 10, false);
                }
                else
                {
                    statusChanged = CalculateStatusChanged(CurrentStatus, 1, false);
                }

                textBlock_Luk.Text = statusChanged.CurrentStatus.ToString();
                // Adds the Luk refund back to the pool.
                textBlock_StatusPoint.Text = (CurrentStatusPoint + statusChanged.StatusPoint).ToString();

                //weight
                textBlock_LukWeight.Text = FindStatusWeight(statusChanged.CurrentStatus).ToString();
            }
            catch (Exception /*ex*/)
            {
                return;
            }
        }

        /// <summary>
        /// Opens the character dialog, adopts its chosen class if any, and then resets the whole
        /// page from CurrentClassInfo through SetAllData.
        /// </summary>
        private void ButtonCharacterSelect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The dialog is given the current gender and the current class's ClassDimention.
                CharacterSelectWindow selectDlg = new CharacterSelectWindow(IsGenderMan, CurrentClassInfo.ClassDimention);
                selectDlg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                // With an owner set, the modal dialog stays tied to the main window and does not
                // get its own taskbar entry.
                selectDlg.Owner = Application.Current.MainWindow;
                selectDlg.ShowInTaskbar = false;
                // ShowDialog blocks until the dialog closes, so classInfo is only read after the
                // user has finished.
                selectDlg.ShowDialog();

                // A null result keeps the previous class, and CurrentClassInfo is updated before
                // SetAllData so the calculators it calls read the new class limits.
                if (selectDlg.classInfo != null)
                {
                    CurrentClassInfo = selectDlg.classInfo;
                }

                // The reset runs even when the class did not change, so closing the dialog without
                // a pick still returns every attribute to 1.
                if (CurrentClassInfo != null)
                {
                    SetAllData(CurrentClassInfo);
                }
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Clicking the class name behaves exactly like the character select button.
        /// </summary>
        private void ButtonClassName_Click(object sender, RoutedEventArgs e)
        {
            ButtonCharacterSelect_Click(sender, e);
        }

        /// <summary>
        /// Resets the page for a class: every attribute back to 1 with its cost cleared, the base
        /// level to the class minimum, and the status points to the class start value plus all
        /// level gains from level 1 up to that minimum.
        /// </summary>
        private void SetAllData(GlobalRagInfo.RagClassInformation classInfo)
        {
            try
            {
                // A null class leaves every field as it was.
                if (classInfo != null)
                {
                    //스탯
                    textBlock_Str.Text = "1";
                    textBlock_Agi.Text = "1";
                    textBlock_Vit.Text = "1";
                    textBlock_Dex.Text = "1";
                    textBlock_Int.Text = "1";
                    textBlock_Luk.Text = "1";
                    // The costs shown beside the attributes belonged to the old values, so they
                    // are cleared as on a fresh page until an attribute changes.
                    textBlock_StrWeight.Text = "";
                    textBlock_AgiWeight.Text = "";
                    textBlock_VitWeight.Text = "";
                    textBlock_DexWeight.Text = "";
                    textBlock_IntWeight.Text = "";
                    textBlock_LukWeight.Text = "";

                    //기본 레벨
                    textBlock_BaseLv.Text = classInfo.MinLevelBoundary.ToString();

                    //스탯 포인트 계산
                    StatusChangeInfo statusChanged = CalculateStatusPointByLevelChanged(1, Convert.ToInt32(classInfo.MinLevelBoundary - 1), true);
                    // The level helper starts at 1 and takes MinLevelBoundary - 1 steps, so for a
                    // minimum level of 10 it sums the gains for levels 1 through 9, ending at 10,
                    // and the class start value is added to that sum.
                    textBlock_StatusPoint.Text = Convert.ToInt32(classInfo.InitialStatusPoint + statusChanged.StatusPoint).ToString();

                    //클래스 이름
                    ImageSource imgSource = new BitmapImage(new Uri(RagDoramInfo.ImageResourcePath.GetClassImagePath(classInfo.Class, classInfo.isMan), UriKind.Relative));
                    ImageClass.Source = imgSource;
                    // The shown name is the string that StringEnum maps the class enum value to.
                    textBlock_ClassName.Text = GlobalRagInfo.StringEnum.GetStringValue(classInfo.Class);

                    // Unchecked stands for male, matching the toggle handlers below, where Checked
                    // clears IsGenderMan and Unchecked sets it.
                    if (classInfo.isMan == true)
                    {
                        ToggleButtonGender.IsChecked = false;
                    }
                    else
                    {
                        ToggleButtonGender.IsChecked = true;
                    }
                }
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Swaps only the portrait for the toggled gender, leaving attributes, level and points as
        /// they are.
        /// </summary>
        private void SetImageData(GlobalRagInfo.RagClassInformation classInfo)
        {
            try
            {
                if (classInfo != null)
                {
                    // Writing the gender into the shared class object means a later SetAllData on
                    // the same object shows this gender rather than the one the dialog first
                    // returned.
                    classInfo.isMan = IsGenderMan;

                    // The path is built from the class and gender and resolved as a relative Uri,
                    // so a missing image surfaces as an exception that the catch swallows.
                    ImageSource imgSource = new BitmapImage(new Uri(RagDoramInfo.ImageResourcePath.GetClassImagePath(classInfo.Class, classInfo.isMan), UriKind.Relative));

                    ImageClass.Source = imgSource;
                }
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Lowers the base level by 1, or by 10 with Shift, and removes the points those levels had
        /// granted from the pool.
        /// </summary>
        private void ButtonBaseLevelDecrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //스탯 정보
                Int32 currentLevel = Convert.ToInt32(textBlock_BaseLv.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    statusChanged = CalculateStatusPointByLevelChanged(currentLevel, 10, false);
                }
                else
                {
                    statusChanged = CalculateStatusPointByLevelChanged(currentLevel, 1, false);
                }

                // The pool and the level are both taken from the one calculator result, so a
                // decrease stopped at MinLevelBoundary removes only the gains of the levels
                // actually dropped.
                textBlock_StatusPoint.Text = (Convert.ToInt32(textBlock_StatusPoint.Text) + statusChanged.StatusPoint).ToString();
                textBlock_BaseLv.Text = statusChanged.CurrentLevel.ToString();
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Raises the base level by 1 or 10 and adds the gain of each level passed to the pool.
        /// </summary>
        private void ButtonBaseLevelIncrease_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                //스탯 정보
                Int32 currentLevel = Convert.ToInt32(textBlock_BaseLv.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    statusChanged = CalculateStatusPointByLevelChanged(currentLevel, 10, true);
                }
                else
                {
                    statusChanged = CalculateStatusPointByLevelChanged(currentLevel, 1, true);
                }

                // Adding the positive delta grants the new level gains to the same pool the
                // attributes spend from.
                textBlock_StatusPoint.Text = (Convert.ToInt32(textBlock_StatusPoint.Text) + statusChanged.StatusPoint).ToString();
                textBlock_BaseLv.Text = statusChanged.CurrentLevel.ToString();
            }
            catch (Exception /*exception*/)
            {

            }
        }

        private void ButtonJobLevelDecrease_Click(object sender, RoutedEventArgs e)
        {

        }

        private void ButtonJobLevelIncrease_Click(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Left button raises the base level, matching ButtonBaseLevelIncrease_Click.
        /// </summary>
        private void Button_BaseLevelMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                //스탯 정보
                Int32 currentLevel = Convert.ToInt32(textBlock_BaseLv.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Ten levels with Shift, stopping at MaxLevelBoundary.
                    statusChanged = CalculateStatusPointByLevelChanged(currentLevel, 10, true);
                }
                else
                {
                    statusChanged = CalculateStatusPointByLevelChanged(currentLevel, 1, true);
                }

                textBlock_StatusPoint.Text = (Convert.ToInt32(textBlock_StatusPoint.Text) + statusChanged.StatusPoint).ToString();
                // The level text gets the calculator's final level, which may be fewer than ten
                // above the start.
                textBlock_BaseLv.Text = statusChanged.CurrentLevel.ToString();
            }
            catch (Exception /*ex*/)
            {
                return;
            }
        }

        /// <summary>
        /// Right button lowers the base level, matching ButtonBaseLevelDecrease_Click.
        /// </summary>
        private void Button_BaseLevelMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                //스탯 정보
                Int32 currentLevel = Convert.ToInt32(textBlock_BaseLv.Text);
                StatusChangeInfo statusChanged = new StatusChangeInfo();

                if (Keyboard.IsKeyDown(Key.LeftShift) == true || Keyboard.IsKeyDown(Key.RightShift)) //shift
                {
                    // Ten levels down with Shift, stopping at MinLevelBoundary.
                    statusChanged = CalculateStatusPointByLevelChanged(currentLevel, 10, false);
                }
                else
                {
                    statusChanged = CalculateStatusPointByLevelChanged(currentLevel, 1, false);
                }

                textBlock_StatusPoint.Text = (Convert.ToInt32(textBlock_StatusPoint.Text) + statusChanged.StatusPoint).ToString();
                // Points are removed before the level text changes; both come from the same
                // result.
                textBlock_BaseLv.Text = statusChanged.CurrentLevel.ToString();
            }
            catch (Exception /*ex*/)
            {
                return;
            }
        }

        private void Button_JobLevelMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        private void Button_JobLevelMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Walks the level one step at a time in either direction and sums the matching level band
        /// for each step, returning the signed point delta and the level reached; the raise from L
        /// to L + 1 grants the band of L, and the drop back subtracts the same band, so up and down
        /// moves cancel exactly.
        /// </summary>
        private StatusChangeInfo CalculateStatusPointByLevelChanged(Int32 currentLevel, Int32 changeLevel, Boolean isIncrease)
        {
            StatusChangeInfo statusChanged = new StatusChangeInfo();

            try
            {
                if (isIncrease == true)
                {
                    for (int i = 0; i < changeLevel; i++)
                    {
                        // The cap is tested before the gain is added, so at MaxLevelBoundary no
                        // further level or points are given.
                        if (currentLevel >= CurrentClassInfo.MaxLevelBoundary)
                        {
                            break;
                        }

                        foreach (GlobalRagInfo.RagStatusPointInfo stat in StatusPoint)
                        {
                            // The first band in list order that IsWithin matches wins; if none
                            // matches, the level still rises but adds nothing.
                            if (GlobalRagInfo.IsWithin(currentLevel, stat.MinLevelBoundary, stat.MaxLevelBoundary) == true)
                            {
                                statusChanged.StatusPoint = statusChanged.StatusPoint + stat.StatusPoint;
                                break;
                            }
                        }

                        // The level moves only after its band is counted, which is why the gain
                        // belongs to the level being left.
                        currentLevel += 1;
                    }
                }
                else
                {
                    for (int i = 0; i < changeLevel; i++)
                    {
                        // Decrementing first means the band subtracted is that of the level landed
                        // on, the one whose gain the matching raise had granted.
                        if (currentLevel > CurrentClassInfo.MinLevelBoundary)
                        {
                            currentLevel -= 1;
                        }
                        else
                        {
                            break;
                        }

                        foreach (GlobalRagInfo.RagStatusPointInfo stat in StatusPoint)
                        {
                            if (GlobalRagInfo.IsWithin(currentLevel, stat.MinLevelBoundary, stat.MaxLevelBoundary) == true)
                            {
                                statusChanged.StatusPoint -= stat.StatusPoint;
                                break;
                            }
                        }
                    }
                }

                // These are assigned after the loops, so an exception inside a loop leaves them at
                // their defaults in the returned object.
                statusChanged.IsIncrease = isIncrease;
                statusChanged.CurrentLevel = currentLevel;
            }
            catch (Exception /*exception*/)
            {

            }

            return statusChanged;
        }

        /// <summary>
        /// Steps an attribute value one at a time and totals the cost bands of each step, returning
        /// the new value and the signed change to the pool: raises are negative, drops are
        /// positive, and a raise from v followed by a drop back to v cancels exactly.
        /// </summary>
        private StatusChangeInfo CalculateStatusChanged(Int32 currentStatus, Int32 changeStatusCount, Boolean isIncrease)
        {
            StatusChangeInfo statusChanged = new StatusChangeInfo();

            try
            {
                if (isIncrease == true)
                {
                    for (int i = 0; i < changeStatusCount; i++)
                    {
                        // The maximum is checked before charging, so a value already at
                        // MaxStatusBoundary costs nothing and does not move.
                        if (currentStatus >= CurrentClassInfo.MaxStatusBoundary)
                        {
                            break;
                        }

                        foreach (GlobalRagInfo.RagStatusPointWeightInfo weightStat in StatusPointWeight)
                        {
                            if (GlobalRagInfo.IsWithin(currentStatus, weightStat.MinStatusBoundary, weightStat.MaxStatusBoundary) == true)
                            {
                                // Charges the band of the value before the raise; a value in no
                                // band is raised for free.
                                statusChanged.StatusPoint = statusChanged.StatusPoint - weightStat.StatusPointWeight;
                                break;
                            }
                        }

                        // Incrementing after the charge keeps the pricing tied to the value being
                        // raised from.
                        currentStatus += 1;
                    }
                }
                else
                {
                    for (int i = 0; i < changeStatusCount; i++)
                    {
                        // The value must be strictly above MinStatusBoundary to drop, so it never
                        // goes below that bound.
                        if (currentStatus > CurrentClassInfo.MinStatusBoundary)
                        {
                            currentStatus -= 1;
                        }
                        else
                        {
                            break;
                        }

                        foreach (GlobalRagInfo.RagStatusPointWeightInfo weightStat in StatusPointWeight)
                        {
                            if (GlobalRagInfo.IsWithin(currentStatus, weightStat.MinStatusBoundary, weightStat.MaxStatusBoundary) == true)
                            {
                                // Refunds the band of the value just reached, which is exactly
                                // what raising from it had cost.
                                statusChanged.StatusPoint += weightStat.StatusPointWeight;
                                break;
                            }
                        }
                    }
                }

                statusChanged.IsIncrease = isIncrease;
                statusChanged.CurrentStatus = currentStatus;
            }
            catch (Exception /*exception*/)
            {

            }

            return statusChanged;
        }

        /// <summary>
        /// Returns the cost band of the given value, which is the price of the next raise from it,
        /// or 0 when no band matches; the handlers show it beside each attribute.
        /// </summary>
        private Int32 FindStatusWeight(Int32 currStatus)
        {
            Int32 statusWeight = 0;

            try
            {
                foreach (GlobalRagInfo.RagStatusPointWeightInfo weightStat in StatusPointWeight)
                {
                    if (GlobalRagInfo.IsWithin(currStatus, weightStat.MinStatusBoundary, weightStat.MaxStatusBoundary) == true)
                    {
                        statusWeight = weightStat.StatusPointWeight;
                        break;
                    }
                }
            }
            catch (Exception /*exception*/)
            {

            }

            return statusWeight;
        }
        #endregion

        #region toggle button events
        /// <summary>
        /// Checked means female: IsGenderMan is cleared first so SetImageData copies the new gender
        /// into the class info before choosing the image.
        /// </summary>
        private void ToggleButton_Checked(object sender, RoutedEventArgs e)
        {
            IsGenderMan = false;

            try
            {
                SetImageData(this.CurrentClassInfo);
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Unchecked means male; only the portrait and the class info's gender change, not the
        /// attributes.
        /// </summary>
        private void ToggleButton_Unchecked(object sender, RoutedEventArgs e)
        {
            IsGenderMan = true;

            try
            {
                SetImageData(this.CurrentClassInfo);
            }
            catch (Exception /*exception*/)
            {

            }
        }
        #endregion

        #region stat info table
        /// <summary>
        /// Creates the level band table and inserts each built-in default; one try wraps the whole
        /// loop, so an exception from any insert ends the loop there and skips the rest.
        /// </summary>
        private void InitStatusPointTableData()
        {
            try
            {
                db.CreateStatusPointTable();

                //insert
                foreach (GlobalRagInfo.RagStatusPointInfo stat in GlobalRagInfo.DefaultStatusGainInfos)
                {
                    db.InsertStatusPointInfo(stat);
                }
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Same pattern for the attribute cost bands: create the table, then insert every default
        /// inside a single try.
        /// </summary>
        private void InitStatusPointWeightTableData()
        {
            try
            {
                db.CreateStatusPointWeightTable();

                //insert
                foreach (GlobalRagInfo.RagStatusPointWeightInfo weight in GlobalRagInfo.DefaultStatusWeightInfos)
                {
                    db.InsertStatusPointWeightInfo(weight);
                }
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Creates the job level table only; no rows are inserted.
        /// </summary>
        private void InitJobLevelStatusWeightTableData()
        {
            try
            {
                db.CreateJobLevelStatusWeightTable();
            }
            catch (Exception /*exception*/)
            {

            }
        }
        
        /// <summary>
        /// Replaces StatusPoint with the rows read back; if the read throws, the previous list is
        /// kept.
        /// </summary>
        private void LoadStatusPointInfo()
        {
            try
            {
                StatusPoint = db.SelectStatusPointInfo();
            }
            catch (Exception /*exception*/)
            {

            }
        }

        /// <summary>
        /// Replaces StatusPointWeight with the rows read back; if the read throws, the previous
        /// list is kept.
        /// </summary>
        private void LoadStatusPointWeightInfo()
        {
            try
            {
                StatusPointWeight = db.SelectStatusPointWeightInfo();
            }
            catch (Exception /*exception*/)
            {

            }
        }
        #endregion
    }
}
