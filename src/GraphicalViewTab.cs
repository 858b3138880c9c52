/*
 * Draws a topic's categories as horizontal timelines, with their events listed beneath, either
 * inside a scrollable tab on screen or page by page on a printer. PaintIt does all layout and
 * drawing for both paths. OnPaint calls it with the scroll offsets applied. The print page handler
 * calls it with the screen flag cleared, so it stops at the page bottom and records where the next
 * page resumes. Each paint rebuilds lists of hit rectangles. The mouse handlers walk those lists
 * to turn a pointer position into category and event indices on the parent window, and those
 * indices then drive selection, context menus, tooltips and scrolling.
 */
namespace TImeSpan {
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Printing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;

    using TI.Utils;

    using Timer = System.Timers.Timer;

    /// <summary>
    /// A tab page that paints itself by hand. It reads the topic, the selection indices and the
    /// show-all flag from _parentForm, and writes the selection back on clicks. _parentForm must
    /// therefore be assigned before the first paint or mouse event reaches this control.
    /// </summary>
    public class GraphicalViewTab : TabPage {
        /// <summary>
        /// Unit codes compared with the unitsType that GetTimeLineType returns, to choose how each
        /// timeline label is stepped and formatted. They are distinct powers of two. Any value
        /// other than the first four falls through to the minute branch of PaintIt.
        /// </summary>
        public static byte YEAR = 0x1;

        public static byte MONTH = 0x2;

        public static byte DAY = 4;

        public static byte HOUR = 8;

        public static byte MINUTE = 16;

        /// <summary>
        /// Interval in milliseconds for the tooltip timer created below, whose Elapsed event the
        /// constructor wires to OnShowToolTip.
        /// </summary>
        private const int TOOLTIPDELAY = 1000;

        /// <summary>
        /// Hit rectangle of each category heading drawn by the last PaintIt call, in unscrolled
        /// content coordinates and in drawing order. MouseWent_Down maps a rectangle's position in
        /// this list to a category index.
        /// </summary>
        public ArrayList _catRects = new ArrayList();

        /// <summary>
        /// Content-coordinate bounds of the selected event, taken from the last screen paint that
        /// drew it. AdjustScrollBars scrolls to keep this rectangle visible.
        /// </summary>
        public Rectangle _curEventRect;

        /// <summary>
        /// Hit rectangle of each drawn event, in unscrolled content coordinates, listed category by
        /// category in the order PaintIt draws them. The mouse handlers recover category and event
        /// indices purely from the position in this list, so its order must stay in step with
        /// PaintIt.
        /// </summary>
        public ArrayList _eventRects = new ArrayList();

        /// <summary>
        /// Measured height of the 10-point event font from the last PaintIt call. It lets
        /// UpdateLowestScroll estimate row heights without a Graphics object, and it stays zero
        /// until the first paint.
        /// </summary>
        public uint _fontPixelHeight;

        public ChildWindow _parentForm;

        /// <summary>
        /// Set by a left click only when that click lands on an event. The double-click handler
        /// reads it to decide whether to switch views.
        /// </summary>
        private bool _bFoundClick = false;

        /// <summary>
        /// True while a tooltip is wanted for the event at _toolTipCategory and _toolTipEvent.
        /// Mouse_Move uses it to avoid rebuilding the tooltip while the pointer stays on the same
        /// event.
        /// </summary>
        private bool _bToolTipActive;

        private ContextMenu _rightClickEventMenu;

        private ContextMenu _rightClickTimelineMenu;

        private MenuItem _copyEventMenu;

        private MenuItem _copyTimelineMenu;

        private int _lastMouseCaptureIndex = -1;

        private int _mouseCaptureIndex = -1;

        /// <summary>
        /// Read on every application idle to force the tooltip visible; HideToolTip clears it.
        /// </summary>
        private bool _needToShow = false;

        private Image _picture;

        private MenuItem _pasteEventMenu;

        private MenuItem _pasteTimelineMenu;

        private MenuItem _renameEventMenu;

        private MenuItem _renameTimelineMenu;

        private PrintDialog _prntDlg;

        private PrintPreviewDialog _prntPreviewCtrl;

        private PrintDocument _printDocument;

        private Rectangle _printMargins;

        private PageSetupDialog _printSetupDlg;

        /// <summary>
        /// Bottom margin of the page being printed. PaintIt compares its running vertical offset
        /// with this value to decide where a page ends.
        /// </summary>
        private int _printBottom;

        /// <summary>
        /// Index of the category a printed page starts from. PaintIt stores here the category it
        /// could not finish, and resets it to zero once every category has been printed.
        /// </summary>
        private int _printCatIDX;

        /// <summary>
        /// Event at which the next printed page resumes, or null to start at the beginning of the
        /// category in _printCatIDX. While it is set, PaintIt skips earlier events, omits the
        /// timeline labels and titles the category as continued.
        /// </summary>
        private CTIEvent _printEvent;

        /// <summary>
        /// True for screen painting and false only while the print page handler runs. PaintIt uses
        /// it to choose between clipping to the scrolled view and drawing everything at page
        /// coordinates with page breaks.
        /// </summary>
        private bool _screenPaint;

        private MenuItem _deleteEventMenu;

        private MenuItem _deleteTimelineMenu;

        private MenuItem _seperatorEventMenu;

        private MenuItem _seperatorTimelineMenu;

        private MenuItem _seperatorEventMenu2;

        private MenuItem _seperatorTimelineMenu2;

        private MenuItem _spellCheckEventMenu;

        private MenuItem _spellCheckTimelineMenu;

        /// <summary>
        /// Indices and client coordinates of the event the tooltip belongs to. Mouse_Move sets them
        /// and OnShowToolTip reads them, so the indices must still refer to existing list entries
        /// when the tooltip is built.
        /// </summary>
        private int _toolTipCategory;

        private int _toolTipEvent;

        private int _toolTipX;

        private int _toolTipY;

        /// <summary>
        /// ShowToolTip disposes this form and replaces it with a new instance for every tip, so no
        /// other code should hold on to a reference to it.
        /// </summary>
        private FrmToolTip tooltip = new FrmToolTip();

        /// <summary>
        /// Created with the TOOLTIPDELAY interval; the constructor subscribes OnShowToolTip to its
        /// Elapsed event.
        /// </summary>
        private Timer timer = new Timer(TOOLTIPDELAY);

        private VScrollBar vScrollBar1;

        private HScrollBar hScrollBar1;

        /// <summary>
        /// Builds the scroll bars, both context menus and the print objects, and wires every mouse,
        /// scroll, print and idle handler. Every menu Click handler forwards to _parentForm, so the
        /// menus only work once the parent has been assigned.
        /// </summary>
        public GraphicalViewTab() {
            this._toolTipEvent = 0;
            this._toolTipCategory = 0;
            this._bToolTipActive = false;
            this._fontPixelHeight = 0;
            this._screenPaint = true;

            // Load the Titles bitmaps
            System.Reflection.Assembly a;
            // The event icon bitmap is read from a resource embedded in this assembly.
            // GetManifestResourceStream returns null when no resource matches the name. PaintIt
            // draws this image through a fixed 13 by 13 source rectangle.
            a = System.Reflection.Assembly.GetAssembly(this.GetType());
            Stream strmTitle = a.GetManifestResourceStream("TImeSpan.listItemEvent16.bmp");
            this._picture = new Bitmap(strmTitle);

            // initialize the print dialogs
            this._prntDlg = new PrintDialog();
            this._printDocument = new PrintDocument();
            this._prntPreviewCtrl = new PrintPreviewDialog();
            this._printSetupDlg = new PageSetupDialog();

            // Both bars start with Maximum, LargeChange and SmallChange at zero. PaintIt sets
            // their real ranges, sizes and positions after each screen paint, so the locations and
            // sizes given here hold only until then.
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.Controls.Add(this.hScrollBar1);
            this.Controls.Add(this.vScrollBar1);

            #region scroll bar properties
            // hScrollBar1
            //
            this.hScrollBar1.Location = new System.Drawing.Point(0, 448);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(584, 16);
            this.hScrollBar1.TabIndex = 1;
            this.hScrollBar1.Minimum = 0;
            this.hScrollBar1.Maximum = 0;
            this.hScrollBar1.LargeChange = 0;
            this.hScrollBar1.SmallChange = 0;
            // Scroll events only trigger a repaint. PaintIt reads each bar's Value directly, so no
            // offset is stored anywhere else.
            this.hScrollBar1.Scroll += new
            System.Windows.Forms.ScrollEventHandler(this.Scrolled_Horizontal);
            //
            // vScrollBar1
            //
            this.vScrollBar1.Location = new System.Drawing.Point(584, 0);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 448);
            this.vScrollBar1.TabIndex = 0;
            this.vScrollBar1.Minimum = 0;
            this.vScrollBar1.Maximum = 0;
            this.vScrollBar1.LargeChange = 0;
            this.vScrollBar1.SmallChange = 0;
            this.vScrollBar1.Scroll += new
            System.Windows.Forms.ScrollEventHandler(this.Scrolled_Vertical);
            #endregion

            // DoubleBuffer with UserPaint and AllPaintingInWmPaint makes the whole surface,
            // background included, come from OnPaint into an offscreen buffer. This is why PaintIt
            // fills the white background itself before drawing.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // MouseDown handles selection and context menus. The double-click handler depends on
            // MouseDown having run for the second click, since Windows Forms raises MouseDown
            // before DoubleClick.
            MouseDown += new System.Windows.Forms.MouseEventHandler(
                this.MouseWent_Down);
            DoubleClick += new EventHandler(this.GraphicalViewTab_DoubleClick);

            // OnMouseHover
            MouseHover += new EventHandler(this.Mouse_Hover);
            // OnMouseMove

            MouseMove += new System.Windows.Forms.MouseEventHandler(this.Mouse_Move);

            // connect up event context menus
            this._rightClickEventMenu = new ContextMenu();
            this._copyEventMenu = new MenuItem();
            this._pasteEventMenu = new MenuItem();
            this._seperatorEventMenu = new MenuItem();
            this._deleteEventMenu = new MenuItem();
            this._renameEventMenu = new MenuItem();
            this._seperatorEventMenu2 = new MenuItem();
            this._spellCheckEventMenu = new MenuItem();

            // Items are added in the same order as the Index values assigned below. The items
            // whose text is a single dash show as separators and get no Click handler.
            this._rightClickEventMenu.MenuItems.AddRange(new MenuItem[] {
                    this._copyEventMenu,
                    this._pasteEventMenu,
                    this._seperatorEventMenu,
                    this._deleteEventMenu,
                    this._renameEventMenu,
                    this._seperatorEventMenu2,
                    this._spellCheckEventMenu
                });
            this._copyEventMenu.Index = 0;
            this._copyEventMenu.Text = "&Copy Event";
            this._copyEventMenu.Click += new EventHandler(
                this.CopyEvent_Clicked);
            this._pasteEventMenu.Index = 1;
            this._pasteEventMenu.Text = "&Paste Event";
            this._pasteEventMenu.Click += new EventHandler(
                this.PasteEvent_Clicked);
            this._seperatorEventMenu.Index = 2;
            this._seperatorEventMenu.Text = "-";
            this._deleteEventMenu.Index = 3;
            this._deleteEventMenu.Text = "&Delete Event";
            this._deleteEventMenu.Click += new EventHandler(
                this.DeleteEvent_Clicked);
            this._renameEventMenu.Index = 4;
            this._renameEventMenu.Text = "&Rename Event";
            this._renameEventMenu.Click += new EventHandler(
                this.RenameEvent_Clicked);
            this._seperatorEventMenu2.Index = 5;
            this._seperatorEventMenu2.Text = "-";
            this._spellCheckEventMenu.Index = 6;
            this._spellCheckEventMenu.Text = "&Spell Check Event";
            this._spellCheckEventMenu.Click += new EventHandler(
                this.SpellCheckerEvent_Clicked);

            // connect up timeline context menus
            this._rightClickTimelineMenu = new ContextMenu();
            this._copyTimelineMenu = new MenuItem();
            this._pasteTimelineMenu = new MenuItem();
            this._seperatorTimelineMenu = new MenuItem();
            this._deleteTimelineMenu = new MenuItem();
            this._renameTimelineMenu = new MenuItem();
            this._seperatorTimelineMenu2 = new MenuItem();
            this._spellCheckTimelineMenu = new MenuItem();

            // The timeline menu mirrors the event menu. MouseWent_Down shows it right after
            // selecting the category whose heading was clicked, so each of these handlers acts on
            // that category.
            this._rightClickTimelineMenu.MenuItems.AddRange(new MenuItem[] {
                    this._copyTimelineMenu,
                    this._pasteTimelineMenu,
                    this._seperatorTimelineMenu,
                    this._deleteTimelineMenu,
                    this._renameTimelineMenu,
                    this._seperatorTimelineMenu2,
                    this._spellCheckTimelineMenu
                });
            this._copyTimelineMenu.Index = 0;
            this._copyTimelineMenu.Text = "&Copy Timeline";
            this._copyTimelineMenu.Click += new EventHandler(
                this.CopyTimeline_Clicked);
            this._pasteTimelineMenu.Index = 1;
            this._pasteTimelineMenu.Text = "&Paste Timeline";
            this._pasteTimelineMenu.Click += new EventHandler(
                this.PasteTimeline_Clicked);
            this._seperatorTimelineMenu.Index = 2;
            this._seperatorTimelineMenu.Text = "-";
            this._deleteTimelineMenu.Index = 3;
            this._deleteTimelineMenu.Text = "&Delete Timeline";
            this._deleteTimelineMenu.Click += new EventHandler(
                this.DeleteTimeline_Clicked);
            this._renameTimelineMenu.Index = 4;
            this._renameTimelineMenu.Text = "&Rename Timeline";
            this._renameTimelineMenu.Click += new EventHandler(
                this.RenameTimeline_Clicked);
            this._seperatorTimelineMenu2.Index = 5;
            this._seperatorTimelineMenu2.Text = "-";
            this._spellCheckTimelineMenu.Index = 6;
            this._spellCheckTimelineMenu.Text = "&Spell Check Timeline";
            this._spellCheckTimelineMenu.Click += new EventHandler(
                this.SpellCheckerTimeline_Clicked);

            // These options are overwritten by Print_Topic before the dialog is ever shown from
            // there.
            this._prntDlg.AllowPrintToFile = false;
            this._prntDlg.AllowSelection = true;
            this._prntDlg.AllowSomePages = true;
            this._prntDlg.Document = this._printDocument;
            // The print system raises PrintPage once per page, for Print and for the preview
            // dialogs alike. The handler keeps reporting more pages while PaintIt leaves work
            // undone.
            this._printDocument.PrintPage += new PrintPageEventHandler(
                this._printDocument_PrintPage);

            // This preview control is configured against the same document. Print_Preview creates
            // its own PrintPreviewDialog each time instead of showing this one.
            this._prntPreviewCtrl.AutoScrollMargin = new Size(0, 0);
            this._prntPreviewCtrl.AutoScrollMinSize = new Size(0, 0);
            this._prntPreviewCtrl.ClientSize = new Size(400, 300);
            this._prntPreviewCtrl.Document = this._printDocument;
            this._prntPreviewCtrl.Enabled = true;
            this._prntPreviewCtrl.Location = new Point(354, 13);
            this._prntPreviewCtrl.MinimumSize = new Size(375, 250);
            this._prntPreviewCtrl.Name = "_prntPreviewCtrl";
            this._prntPreviewCtrl.TransparencyKey = Color.Empty;
            this._prntPreviewCtrl.Visible = false;

            this._printSetupDlg.Document = this._printDocument;
            // Zero minimum margins let the page setup dialog accept any margin. The chosen margins
            // reach PaintIt through the MarginBounds of each printed page.
            this._printSetupDlg.MinMargins = new Margins(0, 0, 0, 0);

            // Clearing the resume state makes the first printed page start at the first category
            // and its first event.
            this._printEvent = null;
            this._printCatIDX = 0;
            this._printBottom = 0;
            this.Leave += new EventHandler(this.GraphicalViewTab_Leave);
            this.MouseLeave += new EventHandler(this.GraphicalViewTab_MouseLeave);
            this.timer.Elapsed += new ElapsedEventHandler(this.OnShowToolTip);

            // Application.Idle is a static event, so the application holds a reference to this tab
            // through this handler.
            Application.Idle += new EventHandler(this.Application_Idle);
        }

        /// <summary>
        /// Shows the print dialog with page ranges, selection and file output turned off, then
        /// prints the whole document. Print raises PrintPage until the handler reports no more
        /// pages. A cancelled dialog prints nothing and leaves the resume state at the first
        /// category.
        /// </summary>
        public void Print_Topic() {
            this._prntDlg.Document = this._printDocument;
            this._prntDlg.AllowSomePages = false;
            this._prntDlg.AllowSelection = false;
            this._prntDlg.AllowPrintToFile = false;

            if (this._prntDlg.ShowDialog() == DialogResult.OK) {
                this._printDocument.Print();
            }
        }

        /// <summary>
        /// Prints one page by running PaintIt in print mode. When the page fills up, PaintIt saves
        /// the category and event to resume from and returns true. That sets HasMorePages, so the
        /// print system calls this handler again for the next page.
        /// </summary>
        private void _printDocument_PrintPage(object sender, PrintPageEventArgs e) {
            // PaintIt reads the bottom margin to decide where to break. The screen flag is cleared
            // only while drawing this page.
            this._printBottom = e.MarginBounds.Bottom;
            this._printMargins = e.MarginBounds;
            this._screenPaint = false;

            // _screenPaint is restored straight after, so any later screen paint clips to the
            // scrolled view again.
            e.HasMorePages = this.PaintIt(e.Graphics);
            this._screenPaint = true;
        }

        /// <summary>
        /// Opens a fresh preview dialog on the shared print document. The preview renders every
        /// page through the same PrintPage handler and the same PaintIt resume state. A missing
        /// printer shows a resource message; any other exception is shown as its text.
        /// </summary>
        public void Print_Preview()
        {
            try {
                var printpreviewdialog = new PrintPreviewDialog();
                printpreviewdialog.Document = this._printDocument;
                printpreviewdialog.ShowDialog(this);
                printpreviewdialog.Dispose();
            }
            catch (InvalidPrinterException) {
                MessageBox.Show(Resource.IDS_NO_PRINTERS, Resource.IDS_APP_TITLE);
            }
            catch (Exception ex) {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Lets the user change page settings on the shared document, and those settings shape
        /// MarginBounds for later printing. A missing printer shows the same resource message that
        /// Print_Preview uses.
        /// </summary>
        public void Print_Setup()
        {
            try {
                this._printSetupDlg.ShowDialog(this);
            }
            catch (InvalidPrinterException) {
                MessageBox.Show(Resource.IDS_NO_PRINTERS, Resource.IDS_APP_TITLE);
            }
        }

        /// <summary>
        /// The screen painting path. _screenPaint is true here unless the print handler is running,
        /// and the return value, which only matters when printing, is ignored.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            this.PaintIt(e.Graphics);
        }

        /// <summary>
        /// Draws the title, then each shown category's heading, timeline and events, and returns
        /// true only when printing stopped because the page was full. Layout uses akEventOffset, a
        /// spacing unit derived from the event font height, and a running topOffset that grows down
        /// the page. On screen, items outside the scrolled view are skipped and the rest are
        /// shifted by the scroll offsets. When printing, everything is drawn at page coordinates
        /// and the resume position is saved.
        /// </summary>
        private bool PaintIt(Graphics graphics)
        {
            // In design mode nothing is drawn and false is returned, so no page is ever reported
            // as pending.
            if (this.DesignMode) {
                return false;
            }

            Console.WriteLine("OnPaint :" + this.vScrollBar1.Value.ToString());
            // scrollRect is the visible window in content coordinates: its top-left corner is the
            // scroll position and its size is the client area. Items are tested against it
            // vertically and then shifted by its Left and Top.
            var scrollYPos = this.vScrollBar1.Value;
            var scrollXPos = this.hScrollBar1.Value;
            var scrollRect = new Rectangle(
                scrollXPos,
                scrollYPos,
                this.ClientRectangle.Right - this.ClientRectangle.Left,
                this.ClientRectangle.Bottom - this.ClientRectangle.Top);
            // When printing, the rectangle is zeroed so that every subtraction of scrollRect.Left
            // or scrollRect.Top leaves page coordinates unchanged.
            if (!this._screenPaint) {
                scrollRect = new Rectangle(0, 0, 0, 0);
            }

            var grayPen = new Pen(Color.Gray, 1.0f);
            var brshWhite = new SolidBrush(Color.White);
            var blackbrush = new SolidBrush(Color.Black);
            var brshDarkBlue = new SolidBrush(Color.DarkBlue);
            var brshBlue = new SolidBrush(Color.Blue);
            var brshDarkRed = new SolidBrush(Color.DarkRed);
            var curEventRect = new Rectangle(0, 0, 0, 0);
            var sz = this.ClientRectangle.Size;
            // The background is filled here because the control styles set in the constructor skip
            // the default background erase.
            graphics.FillRectangle(brshWhite, 1, 1, sz.Width, sz.Height);

            // OK, we're about to start the actually drawing the text
            // (rather than calculating what the text's metrics would be).
            // So we should reset all the structures holding this metrics
            // information
            this._eventRects.Clear();
            this._catRects.Clear();

            var nameDescFont = new Font("TI Uni", 10f);
            var nameSize = graphics.MeasureString("Event", nameDescFont);
            var fontHeightEvent = (uint)nameSize.Height;
            // All spacing scales with the measured height of the word Event in the 10-point font.
            // akEventOffset is 4.7 times that height, so a height of 16 gives 75, a left margin of
            // 37 and a title position of (18, 37).
            var akEventOffset = (int)(4.7 * nameSize.Height);
            // widthCounter keeps the largest category width seen in the loop, and it becomes the
            // horizontal scroll range after drawing.
            var widthCounter = 0;
            var leftOffset = akEventOffset;
            var topOffset = akEventOffset;
            var left = akEventOffset / 2;

            // Now draw the timeline name
            var topicTitleContent = new Font("TI Uni", 19f);
            // The title is measured so that the screen branch can tell whether any part of it
            // falls inside the scrolled view.
            var timelineNameSize = graphics.MeasureString(this._parentForm._topic.m_titleName, topicTitleContent);
            var topTopicPosition = new Point(left / 2, akEventOffset / 2);
            // On screen, the title is drawn only if it overlaps the view vertically. When
            // printing, it is drawn on every page at the same fixed position, because topOffset
            // restarts at akEventOffset on each call.
            if (this._screenPaint && topTopicPosition.Y < scrollRect.Bottom && topTopicPosition.Y + timelineNameSize.Height > scrollRect.Top) {
                graphics.DrawString(
                    this._parentForm._topic.m_titleName,
                    topicTitleContent,
                    blackbrush,
                    topTopicPosition.X - scrollRect.Left,
                    topTopicPosition.Y - scrollRect.Top);
            }
            else if (!this._screenPaint) {
                graphics.DrawString(
                    this._parentForm._topic.m_titleName,
                    topicTitleContent,
                    blackbrush,
                    topTopicPosition);
            }

            // drawMore turns false when a printed page fills up, which ends both the category loop
            // and the event loop. On screen it stays true throughout.
            var drawMore = true;
            // The loop starts at _printCatIDX, so a continued printout resumes at the category
            // where the last page stopped. Outside printing this index is zero, because the last
            // call that completed reset it.
            for (
                var curCat = this._printCatIDX;
                curCat < this._parentForm._topic.m_categoryList.Count
                && drawMore;
                curCat++)
            {
                // With show-all off, only the parent's current category is laid out, so the hit
                // lists then hold entries for that single category only.
                if (this._parentForm._showAllCategories
                    || this._parentForm._curCategoryIDX == curCat)
                {
                    // Now do the categories
                    var category =
                        (CCategory)this._parentForm._topic.m_categoryList[curCat];

                    var curPos = 0;
                    // curPos is the index of the event this page resumes at. It sizes the timeline
                    // bracket to the rows still to be drawn on this page.
                    if (this._printEvent != null) {
                        curPos = category.GetEventIDX(this._printEvent);
                    }
                    var draw0thDate = true;
                    var categoryFont = new Font("TI Uni", 18f);
                    nameSize = graphics.MeasureString(category.m_categoryName, categoryFont);
                    uint catWidth = 0;
                    uint catBegin = 0;
                    uint timelineWidth = 0;
                    CTimeLineDate endDate;
                    CTimeLineDate tempEndDate;
                    byte unitsType = 0;
                    byte increment = 0;
                    int exponent = 0;
                    // GetTimeLineType supplies the unit code, a label step of increment times ten
                    // to the exponent, two dates used for labels and event placement, the pixel
                    // width of one interval, catBegin (one less than the number of labels) and the
                    // total timeline width. The Graphics object is passed along so it can measure
                    // text.
                    this._parentForm._topic.GetTimeLineType(
                        category,
                        out unitsType,
                        out increment,
                        out exponent,
                        out endDate,
                        out tempEndDate,
                        out catWidth,
                        out catBegin,
                        out timelineWidth,
                        graphics);
                    // Horizontal width this category needs. With more than one interval it is one
                    // catWidth per label, so catWidth 100 and catBegin 4 give 500; otherwise it is
                    // timelineWidth. The left offset is then added, giving 575 with an offset of
                    // 75. Wider visible event text raises it further below.
                    uint entireWidth;
                    if (catBegin > 1) {
                        entireWidth = catWidth * (catBegin + 1);
                    }
                    else {
                        entireWidth = timelineWidth;
                    }
                    entireWidth += (uint)leftOffset;

                    // The heading's hit rectangle is recorded before the page-break test, so a
                    // heading pushed to the next page still gets an entry from this call.
                    var nameRect = new Rectangle(left, topOffset, sz.Width, sz.Height);
                    var catRect = new Rectangle(left - 2, topOffset - 2, (int)nameSize.Width + 4, (int)(nameSize.Height + 4));
                    this._catRects.Add(catRect);
                    // Before a category starts on paper, its heading, the gaps around the timeline
                    // and one event row must fit above the bottom margin. These terms match the
                    // advances made below. With akEventOffset 75 and font height 16 the space
                    // needed is about 41.7 + 10 + 25 + 10 + 20.8, near 108 pixels. If it does not
                    // fit, this category opens the next page.
                    if (!this._screenPaint && (topOffset + (akEventOffset / 1.8 +
                        (akEventOffset / 7) + (akEventOffset / 3) + (akEventOffset / 7) + fontHeightEvent * 1.3)) > this._printBottom) {
                        this._printCatIDX = curCat;
                        drawMore = false;
                        continue;
                    }

                    // The heading takes akEventOffset/1.8 pixels of height. nameRect still holds
                    // the offset from before this advance, so the heading draws at that earlier
                    // position.
                    topOffset += (int)(akEventOffset / 1.8);
                    if (this._screenPaint && nameRect.Top < scrollRect.Bottom && nameRect.Top + nameSize.Height > scrollRect.Top) {
                        graphics.DrawString(
                            category.m_categoryName,
                            categoryFont,
                            brshDarkBlue,
                            nameRect.Left - scrollRect.Left,
                            nameRect.Top - scrollRect.Top);
                    }
                    else if (!this._screenPaint && this._printEvent != null) {
                        // A printed page that resumes in the middle of a category marks the
                        // heading with a continued suffix.
                        var categoryName =
                            category.m_categoryName + " continued...";
                        graphics.DrawString(
                            categoryName,
                            categoryFont,
                            brshDarkBlue,
                            nameRect.Left,
                            nameRect.Top);
                    }
                    else if (!this._screenPaint) {
                        graphics.DrawString(
                            category.m_categoryName,
                            categoryFont,
                            brshDarkBlue,
                            nameRect.Left,
                            nameRect.Top);
                    }
                    categoryFont.Dispose();

                    // nextOffset is the horizontal distance of the current label from the timeline
                    // start; it grows by catWidth for each completed interval.
                    var nextOffset =
                        0;
                    topOffset += (akEventOffset / 7);
                    // Only draw the timeline if there are at least 1 year
                    if (timelineWidth > 0) {
                        // Draws one label per interval boundary. i runs from 0 through catBegin,
                        // so catBegin 4 draws five labels, and tick marks are drawn only between
                        // labels.
                        for (
                            ushort i = 0;
                            i < catBegin + 1;
                            i++)
                        {
                            // Depending on the Timeline date ranges,
                            // generate the date string for the Timeline
                            string endDateString;
                            // Year labels work on a signed year. BC or BCE dates are negated
                            // first, so that adding i steps moves forward through time across the
                            // era boundary.
                            if (unitsType == YEAR) {
                                var tempDate =
                                    endDate.Copy();
                                if ((this._parentForm._topic.m_showBCAD
                                    && !tempDate.ADBC)
                                    || (this._parentForm._topic.m_showBCECE
                                    && tempDate.BCECE))
                                {
                                    tempDate.floatYear =
                                        -tempDate.floatYear;
                                }
                                // Remember this year.getLogYear(), to determine
                                // if zero year.getLogYear() is spanned
                                var initialYear =
                                    tempDate.floatYear;
                                // The year for label i is the start year plus i times increment
                                // times ten to the exponent. With increment 5 and exponent 2 the
                                // labels step by 500 years.
                                tempDate.floatYear =
                                    (long)(tempDate.floatYear + (i *
                                    (increment *
                                    Math.Pow(10, exponent))));
                                // The years between 0 and 999 are offset
                                // because there is no year 0.  This adds
                                // 1 to still get proper years
                                if (tempDate.floatYear <= 999
                                    && tempDate.floatYear >= 0
                                    && initialYear < 0) {
                                        // Example: a start of -1000 stepping by 500 gives 0 for i
                                        // = 2, which becomes 1, and 500 for i = 3, which becomes
                                        // 501. A run that starts at or after year 0 is never
                                        // adjusted here.
                                        tempDate.floatYear++;
                                }
                                // but make sure not to
                                // skip this for first drawn # because of it.
                                if (tempDate.floatYear == 0) {
                                    // A label landing on year 0 is skipped only the first time.
                                    // The continue also skips the tick marks and the nextOffset
                                    // advance for this step, so the following label is drawn in
                                    // this slot.
                                    if (draw0thDate) {
                                        draw0thDate = false;
                                        continue;
                                    }
                                }
                                /*
                                 * There's no year 0,
                                 * if you're doing year,
                                 * and makes a bad
                                 * gLevelUnits thing.
                                 */
                                if (tempDate.floatYear == 0) {
                                    // Any later year 0 is shown as year 1.
                                    tempDate.floatYear = 1;
                                }
                                // Once the signed year is positive, the era flag is switched to
                                // its AD or CE form, so the formatter no longer treats the year as
                                // BC or BCE.
                                if (this._parentForm._topic.m_showBCAD
                                    && !tempDate.ADBC
                                    && tempDate.floatYear > 0)
                                {
                                    tempDate.ADBC = true;
                                }
                                else if (this._parentForm._topic.m_showBCECE
                                    && tempDate.BCECE
                                    && tempDate.floatYear > 0)
                                {
                                    tempDate.BCECE = false;
                                }
                                // Ensure year is now positive,
                                // since negatives handled in
                                // BCAD/BCECE
                                if (tempDate.floatYear < 0) {
                                    // The sign now lives in the era flags, so the year itself is
                                    // made positive before formatting.
                                    tempDate.floatYear =
                                        -tempDate.floatYear;
                                }

                                
                                // ConvertEventDateToString is called with the topic's show flags
                                // narrowed to the year alone. The four flags saved here get their
                                // earlier values back after the label is built, and m_showYear is
                                // left set to true.
                                var origShowMonth =
                                    this._parentForm._topic.m_showMonth;
                                var origShowDay =
                                    this._parentForm._topic.m_showDay;
                                var origShowHour =
                                    this._parentForm._topic.m_showHour;
                                var origShowMinute =
                                    this._parentForm._topic.m_showMinute;
                                this._parentForm._topic.m_showMinute
                                    = false;
                                this._parentForm._topic.m_showMonth
                                    = false;
                                this._parentForm._topic.m_showDay
                                    = false;
                                this._parentForm._topic.m_showHour
                                    = false;
                                this._parentForm._topic.m_showYear
                                    = true;

                                // Convert the date
                                var tempCDate =
                                    new CTIEvent();
                                tempCDate.m_eventDate
                                    = tempDate.Copy();
                                // Below this threshold the billion flag of the copied date is
                                // cleared before formatting.
                                if (tempDate.floatYear < 500000000) {
                                    tempCDate.m_eventDate.billion
                                        = false;
                                }
                                endDateString =
                                    this._parentForm._topic.ConvertEventDateToString(
                                    tempCDate, false);
                                this._parentForm._topic.m_showYear
                                    = true;
                                // reset context - otherwise changes stick for session
                                this._parentForm._topic.m_showMonth
                                    = origShowMonth;
                                this._parentForm._topic.m_showDay
                                    = origShowDay;
                                this._parentForm._topic.m_showHour
                                    = origShowHour;
                                this._parentForm._topic.m_showMinute
                                    = origShowMinute;
                            }
                            else if (unitsType == MONTH) {
                                // Month labels advance in minutes, treating each month step as 31
                                // days. With a step of 1, label 2 adds 2 * 31 * 24 * 60 = 89280
                                // minutes to the start date before it is converted back to a date.
                                var tempDate =
                                    endDate.Copy();
                                var origShowMonth =
                                    this._parentForm._topic.m_showMonth;
                                var origShowDay =
                                    this._parentForm._topic.m_showDay;
                                var origShowHour =
                                    this._parentForm._topic.m_showHour;
                                var origShowMinute =
                                    this._parentForm._topic.m_showMinute;
                                this._parentForm._topic.m_showMonth
                                    = true;
                                this._parentForm._topic.m_showMinute
                                    = false;
                                this._parentForm._topic.m_showDay
                                    = false;
                                this._parentForm._topic.m_showHour
                                    = false;
                                this._parentForm._topic.m_showYear
                                    = true;

                                var minutes =
                                    (i * (increment *
                                    Math.Pow(10, exponent)))
                                    * 31 * 24
                                    * 60 + this._parentForm._topic.MinutesFromDate(tempDate);
                                this._parentForm._topic.DateFromMinutesAD(
                                    tempDate, (long)minutes);
                                // The label date is tempDate as it stands after DateFromMinutesAD
                                // has been given the minute total. It is copied into a fresh event
                                // whose own show flags are all set.
                                var tempCDate = new CTIEvent();
                                tempCDate.m_eventDate = tempDate.Copy();

                                tempCDate.m_eventDate.showMonth = tempCDate.m_eventDate.showDay = tempCDate.m_eventDate.showHour = tempCDate.m_eventDate.showMinute = true;

                                endDateString =
                                    this._parentForm._topic.ConvertEventDateToString(tempCDate,
                                    false);
                                this._parentForm._topic.m_showMonth
                                    = origShowMonth;
                                this._parentForm._topic.m_showYear
                                    = true;
                                this._parentForm._topic.m_showMinute
                                    = origShowMinute;
                                this._parentForm._topic.m_showDay
                                    = origShowDay;
                                this._parentForm._topic.m_showHour
                                    = origShowHour;
                            }
                            else if (unitsType == DAY) {
                                // Day labels add the step times 1440 minutes; with increment 2 and
                                // exponent 0, label 3 lands 6 days, or 8640 minutes, after the
                                // start. The topic flags are set to show month and day without the
                                // year while converting.
                                var tempDate =
                                    endDate.Copy();
                                var origShowMonth =
                                    this._parentForm._topic.m_showMonth;
                                var origShowDay =
                                    this._parentForm._topic.m_showDay;
                                var origShowHour =
                                    this._parentForm._topic.m_showHour;
                                var origShowMinute =
                                    this._parentForm._topic.m_showMinute;
                                this._parentForm._topic.m_showMonth
                                    = true;
                                this._parentForm._topic.m_showDay
                                    = true;
                                this._parentForm._topic.m_showHour
                                    = false;
                                this._parentForm._topic.m_showMinute
                                    = false;
                                this._parentForm._topic.m_showYear
                                    = false;

                                var minutes =
                                    (i *
                                    (increment *
                                    Math.Pow(10, exponent)))
                                    * 24 * 60 + this._parentForm._topic.MinutesFromDate(tempDate);
                                this._parentForm._topic.DateFromMinutesAD(
                                    tempDate,
                                    (long)minutes);
                                var tempCDate = new CTIEvent();
                                tempCDate.m_eventDate = tempDate.Copy();

                                tempCDate.m_eventDate.showMonth = tempCDate.m_eventDate.showDay = tempCDate.m_eventDate.showHour = tempCDate.m_eventDate.showMinute = true;

                                endDateString =
                                    this._parentForm._topic.ConvertEventDateToString(
                                    tempCDate, false);
                                this._parentForm._topic.m_showYear
                                    = true;
                                this._parentForm._topic.m_showMonth
                                    = origShowMonth;
                                this._parentForm._topic.m_showDay
                                    = origShowDay;
                                this._parentForm._topic.m_showHour
                                    = origShowHour;
                                this._parentForm._topic.m_showMinute
                                    = origShowMinute;
                            }
                            else if (unitsType == HOUR) {
                                // Hour labels are computed in whole hours. The start is converted
                                // to minutes and divided by 60, the step is added, and the sum is
                                // cast to long before being multiplied back by 60, so any leftover
                                // minutes of the start are dropped.
                                var tempDate =
                                    endDate.Copy();
                                var origShowMonth =
                                    this._parentForm._topic.m_showMonth;
                                var origShowDay =
                                    this._parentForm._topic.m_showDay;
                                var origShowHour =
                                    this._parentForm._topic.m_showHour;
                                var origShowMinute =
                                    this._parentForm._topic.m_showMinute;
                                this._parentForm._topic.m_showMonth
                                    = true;
                                this._parentForm._topic.m_showDay
                                    = true;
                                this._parentForm._topic.m_showYear
                                    = false;
                                this._parentForm._topic.m_showMinute
                                    = true;
                                this._parentForm._topic.m_showHour
                                    = true;

                                var hours =
                                    (long)((i *
                                    (increment *
                                    Math.Pow(10, exponent))
                                    + this._parentForm._topic.MinutesFromDate
                                    (tempDate) / 60));
                                this._parentForm._topic.DateFromMinutesAD(
                                    tempDate,
                                    hours * 60);
                                var tempCDate = new CTIEvent();
                                tempCDate.m_eventDate = tempDate.Copy();

                                tempCDate.m_eventDate.showMonth = tempCDate.m_eventDate.showDay = tempCDate.m_eventDate.showHour = tempCDate.m_eventDate.showMinute = true;

                                endDateString =
                                    this._parentForm._topic.ConvertEventDateToString(
                                    tempCDate, false);
                                this._parentForm._topic.m_showYear
                                    = true;
                                this._parentForm._topic.m_showMonth
                                    = origShowMonth;
                                this._parentForm._topic.m_showDay
                                    = origShowDay;
                                this._parentForm._topic.m_showMinute
                                    = origShowMinute;
                                this._parentForm._topic.m_showHour
                                    = origShowHour;
                            }
                            else {
                                // Any unit code other than year, month, day or hour steps in plain
                                // minutes, and formats the hour and minute without the year, month
                                // or day.
                                var tempDate =
                                    endDate.Copy();
                                var origShowMonth =
                                    this._parentForm._topic.m_showMonth;
                                var origShowDay =
                                    this._parentForm._topic.m_showDay;
                                var origShowHour =
                                    this._parentForm._topic.m_showHour;
                                var origShowMinute =
                                    this._parentForm._topic.m_showMinute;
                                this._parentForm._topic.m_showMonth
                                    = false;
                                this._parentForm._topic.m_showDay
                                    = false;
                                this._parentForm._topic.m_showHour = true;
                                this._parentForm._topic.m_showMinute
                                    = true;
                                this._parentForm._topic.m_showYear
                                    = false;

                                var minutes =
                                    (double)(i *
                                    (increment *
                                    Math.Pow(10, exponent))
                                    + this._parentForm._topic.MinutesFromDate(tempDate));
                                this._parentForm._topic.DateFromMinutesAD(
                                    tempDate,
                                    (long)minutes);
                                var tempCDate = new CTIEvent();
                                tempCDate.m_eventDate = tempDate.Copy();

                                tempCDate.m_eventDate.showMonth = tempCDate.m_eventDate.showDay = tempCDate.m_eventDate.showHour = tempCDate.m_eventDate.showMinute = true;

                                endDateString =
                                    this._parentForm._topic.ConvertEventDateToString(
                                    tempCDate, false);
                                this._parentForm._topic.m_showYear
                                    = true;
                                this._parentForm._topic.m_showMonth
                                    = origShowMonth;
                                this._parentForm._topic.m_showDay
                                    = origShowDay;
                                this._parentForm._topic.m_showHour
                                    = origShowHour;
                                this._parentForm._topic.m_showMinute
                                    = origShowMinute;
                            }

                            // The label sits nextOffset pixels along, past the left offset plus
                            // 0.4 of the font height. The rectangle has zero size: only its corner
                            // is used, both to draw the label and to anchor the ticks and bracket
                            // below.
                            var tempRC =
                                new Rectangle(nextOffset + leftOffset + (int)(fontHeightEvent * .4), topOffset, 0, 0);
                            var tempFont =
                                new Font("TI Uni", 10f);
                            var tempSize =
                                graphics.MeasureString(endDateString, tempFont);
                            // Again, since we are not drawing events currently
                            // just draw the timeline
                            if (this._printEvent == null) {
                                // On screen the label is clipped vertically to the view. A
                                // continued printed page shows no labels at all, because of the
                                // enclosing test on _printEvent.
                                if (this._screenPaint && tempRC.Top < scrollRect.Bottom && tempRC.Top + tempSize.Height > scrollRect.Top) {
                                    graphics.DrawString(
                                        endDateString,
                                        tempFont,
                                        brshDarkRed,
                                        tempRC.X - scrollRect.Left,
                                        tempRC.Y - scrollRect.Top);
                                }
                                else if (!this._screenPaint) {
                                    graphics.DrawString(
                                        endDateString,
                                        tempFont,
                                        brshDarkRed,
                                        tempRC);
                                }
                            }
                            tempFont.Dispose();

                            // Skip printing this part for the last iteration of i,
                            // because you don't want
                            // a dangling timeline with no '\n' end
                            if (i != catBegin) {
                                // Cat.increment can not be zero or less, so do some math separately there, but it can be a negative, which doesn't mess up this calculation
                                int numTicks;
                                // Each interval is split into numTicks equal parts: the increment
                                // itself when it is above 1, 4 for a plain step of one unit, and 5
                                // otherwise, never more than 5. With catWidth 100 and increment 3
                                // the parts are 33.3 pixels wide; with increment 8 the cap gives 5
                                // parts of 20.
                                if (increment > 1) {
                                    numTicks = increment;
                                }
                                else {
                                    // if level 0 w/increment 1 and exponent 0
                                    // draw individual ticks
                                    if (increment == 1
                                        && exponent == 0) {
                                            numTicks = 4;
                                    }
                                    else {
                                        numTicks = 5;
                                    }
                                }
                                // Don't allow excessive tick drawing.
                                if (numTicks > 5) {
                                    numTicks = 5;
                                }
                                // Divide our catWidth by amount of
                                // ticks we get per interval
                                var intDivide =
                                    (double)catWidth / numTicks;
                                for (ushort j = 0;
                                    j < numTicks;
                                    j++)
                                {
                                    // At the first part of each interval the bracket around the
                                    // event rows is drawn. It is a vertical line down from under
                                    // the label, a horizontal line along the bottom of the rows,
                                    // and, on the last interval only, a closing vertical line on
                                    // the right.
                                    if (j == 0) {
                                        // This branch runs only on a printed page that resumes in
                                        // the middle of a category. The bracket bottom is measured
                                        // from the events still to come, count minus curPos rows
                                        // of 1.3 font heights after half an akEventOffset, and
                                        // nothing is clipped.
                                        if (this._printEvent != null) {
                                            // draw timeline begin vertical
                                            // tick
                                            graphics.DrawLine(
                                                grayPen,
                                                tempRC.Left,
                                                tempRC.Top + fontHeightEvent,
                                                tempRC.Left,
                                                (int)(topOffset +
                                                    (akEventOffset / 2) +
                                                    (fontHeightEvent * 1.3 *
                                                    (category.m_eventList.Count - curPos))));

                                            // draw bottom horizontal line
                                            graphics.DrawLine(
                                                grayPen,
                                                tempRC.Left,
                                                topOffset + (akEventOffset / 2) +
                                                (int)(fontHeightEvent * 1.3 *
                                                (category.m_eventList.Count - curPos)),
                                                (int)(tempRC.Left + (numTicks * intDivide)),
                                                (int)(topOffset + (akEventOffset / 2) +
                                                (fontHeightEvent * 1.3 *
                                                (category.m_eventList.Count - curPos))));

                                            // Only draw the timeline end on the end iteration
                                            if (i == catBegin - 1) {
                                                graphics.DrawLine(
                                                    grayPen,
                                                    (int)(tempRC.Left +
                                                    (j * intDivide) +
                                                    (numTicks * intDivide)),
                                                    topOffset + (akEventOffset / 2) +
                                                    (int)(fontHeightEvent * 1.3 *
                                                    (category.m_eventList.Count
                                                    - curPos)),
                                                    (int)(tempRC.Left +
                                                    (j * intDivide) +
                                                    (numTicks * intDivide)),
                                                    tempRC.Top + (int)(fontHeightEvent * 1.2));
                                            }
                                        }
                                        else {
                                            // Bracket bottom on a normal pass is half an
                                            // akEventOffset plus one row per event. With
                                            // akEventOffset 75, font height 16 and 10 events that
                                            // is 37 + 20 * 10 = 237 pixels below topOffset.
                                            var tempBottom =
                                                topOffset + (akEventOffset / 2) +
                                                (int)(fontHeightEvent * 1.3) *
                                                (category.m_eventList.Count
                                                - curPos);
                                            var tempTop = tempRC.Top + (int)(fontHeightEvent * 1.2);
                                            // On screen, a bracket lying entirely above or below
                                            // the view is skipped. One that crosses an edge is
                                            // clamped to it and then shifted into view
                                            // coordinates.
                                            if (this._screenPaint && (tempBottom < scrollRect.Top || tempTop > scrollRect.Bottom)) {
                                                continue;
                                            }
                                            if (this._screenPaint && tempBottom > scrollRect.Bottom) {
                                                tempBottom = scrollRect.Bottom;
                                            }
                                            if (this._screenPaint && tempTop < scrollRect.Top) {
                                                tempTop = scrollRect.Top;
                                            }
                                            if (this._screenPaint) {
                                                tempTop -= scrollRect.Top;
                                                tempBottom -= scrollRect.Top;
                                            }
                                            graphics.DrawLine(
                                                grayPen,
                                                tempRC.Left - scrollRect.Left,
                                                tempTop,
                                                tempRC.Left - scrollRect.Left,
                                                tempBottom);
                                            graphics.DrawLine(
                                                grayPen,
                                                tempRC.Left - scrollRect.Left,
                                                tempBottom,
                                                (int)(tempRC.Left + (numTicks * intDivide)) - scrollRect.Left,
                                                tempBottom);
                                            // The right side is closed only on the last interval,
                                            // whose index is catBegin - 1 because no ticks are
                                            // drawn when i equals catBegin.
                                            if (i == catBegin - 1) {
                                                graphics.DrawLine(
                                                    grayPen,
                                                    (int)(tempRC.Left + (numTicks * intDivide)) - scrollRect.Left,
                                                    tempBottom,
                                                    (int)(tempRC.Left + (numTicks * intDivide)) - scrollRect.Left,
                                                    tempTop);
                                            }
                                        }
                                    }

                                    // only draw cat timeline markers if not drawing event
                                    if (this._printEvent == null) {
                                        // draw vertical begin
                                        var tempBottom = tempRC.Top + (int)(fontHeightEvent * 1.4);
                                        // Draws the ruler under the labels. Each part gets a short
                                        // vertical mark from 1.4 to 1.5 font heights below the
                                        // label top, plus a horizontal segment to the next part,
                                        // so the segments join into one line across the interval.
                                        // With font height 16 the mark spans y + 22 to y + 24.
                                        var tempTop = tempRC.Top + (int)(fontHeightEvent * 1.5);
                                        // A mark not wholly inside the view skips only this part;
                                        // the rest of the interval is still drawn.
                                        if (this._screenPaint && (tempTop < scrollRect.Top || tempBottom > scrollRect.Bottom)) {
                                            continue;
                                        }
                                        if (this._screenPaint) {
                                            tempBottom -= scrollRect.Top;
                                            tempTop -= scrollRect.Top;
                                        }
                                        graphics.DrawLine(
                                            grayPen,
                                            (int)(tempRC.Left + (j * intDivide)) - scrollRect.Left,
                                            tempBottom,
                                            (int)(tempRC.Left + (j * intDivide)) - scrollRect.Left,
                                            tempTop);

                                        // draw horizontal
                                        graphics.DrawLine(
                                            grayPen,
                                            (int)(tempRC.Left + (j * intDivide)) - scrollRect.Left,
                                            tempTop,
                                            (int)(tempRC.Left + ((j + 1) * intDivide)) - scrollRect.Left,
                                            tempTop);
                                    }
                                }
                            }

                            // nextOffset advances only when the iteration body runs to completion;
                            // the skipped year-zero label is the one path that bypasses it.
                            nextOffset += (int)catWidth;
                        } // for

                        // These gaps below the ruler, before the first event row, are the same
                        // terms the page-break test reserved before the category started.
                        topOffset += (akEventOffset / 3);

                        topOffset += (akEventOffset / 7);
                        // beginOffsetEvent anchors every event row. The k-th drawn event is placed
                        // at beginOffsetEvent plus (k - 1) rows of 1.3 font heights, and topOffset
                        // ends at the bottom of the last row.
                        var beginOffsetEvent = topOffset;

                        // Now actually draw the events
                        var eventCount = 0;
                        for (
                            var curEvent = 0;
                            curEvent < category.m_eventList.Count
                            && drawMore != false;
                            curEvent++)
                        {
                            var ev = (CTIEvent)category.m_eventList[curEvent];
                            var eventString = ev.m_eventName;
                            // temp and evDate wrap the two dates from GetTimeLineType, and
                            // GetPixelOffsetForEvent turns them, with the timeline width, into
                            // this event's horizontal indent.
                            var temp = new CTIEvent();
                            temp.m_eventDate = endDate.Copy();
                            var eventFont =
                                new Font("TI Uni", 10f);
                            var size =
                                graphics.MeasureString(eventString, eventFont);
                            var evDate =
                                new CTIEvent();
                            evDate.m_eventDate
                                = tempEndDate.Copy();

                            // Use the two peg dates from above to
                            // also get the dif # of pixels we're
                            // displacing the main line+title to the
                            // right
                            var horizontalIndent =
                                this._parentForm._topic.GetPixelOffsetForEvent(
                                category,
                                timelineWidth,
                                ev,
                                temp,
                                evDate);

                            // tempPoint takes topOffset before it is advanced below, so it marks
                            // this event's top. Its x is the left offset plus the event's indent
                            // plus one seventh of akEventOffset.
                            var tempPoint =
                                new Rectangle(leftOffset + horizontalIndent + (akEventOffset / 7), topOffset, (int)size.Width, (int)size.Height);

                            // If we're printing event's...  only print the event we need to print
                            if (this._printEvent == null || this._printEvent == ev) {
                                // When a printed page resumes, events before the saved one fail
                                // this test and are skipped without being counted. Reaching the
                                // saved event clears _printEvent, so every event after it is
                                // drawn.
                                this._printEvent = null;

                                // Change our variables for drawing the event
                                eventCount++;

                                // With font height 16 a row is (int)20.8 = 20 pixels. The third
                                // drawn event therefore has its top at beginOffsetEvent + 40 and
                                // leaves topOffset at beginOffsetEvent + 60.
                                topOffset = (int)(fontHeightEvent * 1.3) * eventCount +
                                    beginOffsetEvent;
                                // if needed, drop to new page
                                if (!this._screenPaint
                                    && topOffset > this._printBottom) {
                                        // When printing and this row would end below the margin,
                                        // the category and event are saved so the next page starts
                                        // with this event. Clearing drawMore then ends both the
                                        // event loop and the category loop.
                                        this._printCatIDX = curCat;
                                        this._printEvent = ev;
                                        drawMore = false;
                                        eventFont.Dispose();
                                        continue;
                                }

                                // The hit rectangle starts 22 pixels left of the text so it also
                                // covers the icon, and pads the text by 2 pixels on each side. It
                                // is stored in content coordinates, so hit tests add the scroll
                                // position to the pointer.
                                this._eventRects.Add(
                                    new Rectangle(tempPoint.Left - 22,
                                    tempPoint.Top - 2, tempPoint.Width + 4,
                                    tempPoint.Height + 4));

                                // if this the selected one? if so,
                                // keep this for later for scroll
                                // bar adjustment
                                if (curCat
                                    == this._parentForm._curCategoryIDX
                                    && curEvent
                                    == this._parentForm._curEventIDX) {
                                        // The selected event's bounds, in content coordinates, are
                                        // kept for AdjustScrollBars; the text itself is drawn 6
                                        // pixels right of tempPoint.
                                        curEventRect =
                                            new Rectangle(tempPoint.X + 6,
                                            tempPoint.Y,
                                            (int)size.Width,
                                            (int)size.Height);
                                }

                                var drawLoc =
                                    new Point(tempPoint.Left + 6, tempPoint.Top);
                                var isInvisible =
                                    false;
                                // check to make sure printing or visible on
                                // the screen
                                if (this._screenPaint && drawLoc.Y < scrollRect.Bottom && drawLoc.Y + size.Height > scrollRect.Top) {
                                    // this is how we record the max width
                                    // that we are going to need
                                    var endPoint = drawLoc.X + (int)size.Width;
                                    // Only events visible on screen extend the required width, so
                                    // the horizontal scroll range reflects the event text drawn in
                                    // this paint.
                                    if (endPoint > entireWidth) {
                                        entireWidth = (uint)endPoint;
                                    }

                                    // adjust for scrolls
                                    drawLoc.Y -= scrollRect.Top;
                                    drawLoc.X -= scrollRect.Left;
                                }
                                else if (this._screenPaint) {
                                    // Off-screen events are not drawn, but their hit rectangles
                                    // were already added, which keeps list positions aligned with
                                    // event indices.
                                    isInvisible = true;
                                }

                                // only draw if visible on screen
                                if (!isInvisible) {
                                    // now draw event
                                    if (this._screenPaint
                                        && curCat
                                        == this._parentForm._curCategoryIDX
                                        && curEvent
                                        == this._parentForm._curEventIDX)
                                    {
                                        // The selected event is drawn as white text on a blue box.
                                        // Other events get a white box reaching 5 pixels further
                                        // left, which covers any timeline lines behind the text.
                                        graphics.FillRectangle(
                                            brshBlue,
                                            drawLoc.X,
                                            drawLoc.Y,
                                            size.Width,
                                            size.Height);
                                        graphics.DrawString(
                                            eventString,
                                            eventFont,
                                            brshWhite,
                                            drawLoc);
                                    }
                                    else {
                                        graphics.FillRectangle(
                                            brshWhite,
                                            drawLoc.X - 5,
                                            drawLoc.Y,
                                            size.Width + 5,
                                            size.Height);
                                        graphics.DrawString(
                                            eventString,
                                            eventFont,
                                            blackbrush,
                                            drawLoc);
                                    }

                                    // now draw pic for event
                                    if (this._picture != null) {
                                        // The icon is drawn into a parallelogram given by three
                                        // points: the top-left, top-right and bottom-left corners.
                                        // The 13 by 13 source is scaled to a square 0.8 font
                                        // heights wide, 15 pixels left of the text; with font
                                        // height 16 its side is 12 pixels.
                                        var bm1 =
                                            new Point(
                                            drawLoc.X - 15,
                                            drawLoc.Y + 2);
                                        var bm2 =
                                            new Point(
                                            (int)(bm1.X +
                                            fontHeightEvent * .8),
                                            bm1.Y);
                                        var bm3 =
                                            new Point(
                                            bm1.X,
                                            (int)(bm1.Y +
                                            fontHeightEvent * .8));
                                        Point[] parallel = {
                                                                 bm1,
                                                                 bm2,
                                                                 bm3
                                                             };
                                        // this is the same for every - its the
                                        // original size of the .bmp
                                        var src = new Rectangle(0, 0, 13, 13);
                                        GraphicsUnit gu = GraphicsUnit.Pixel;
                                        // attach the .bmp to the page
                                        graphics.DrawImage(
                                            this._picture,
                                            parallel,
                                            src, gu);
                                    }
                                }
                            }
                            eventFont.Dispose();
                        } // for
                    } // if
                    else {

                        // If the category has no timeline (for example if it contains all zero dates)
                        // Draw single color line above the event listing
                        var tempFont = new Font("TI Uni", 10f);
                        var tempPoint = new Rectangle(nextOffset + leftOffset, topOffset, 0, 0);
                        var tempEv = (CTIEvent)category.m_eventList[0];
                        var dateString = this._parentForm._topic.ConvertEventDateToString(tempEv, false);
                        var topLabel = new Point(tempPoint.Left, tempPoint.Top);

                        // The visibility test here uses the category heading's measured height,
                        // nameSize, as the height of this label.
                        if (this._screenPaint && topLabel.Y < scrollRect.Bottom && topLabel.Y + nameSize.Height > scrollRect.Top) {
                            graphics.DrawString(
                                    dateString,
                                    tempFont,
                                    brshDarkRed,
                                    topLabel.X - scrollRect.Left,
                                    topLabel.Y - scrollRect.Top);
                        }
                        else if (!this._screenPaint) {
                            graphics.DrawString(
                                    dateString,
                                    tempFont,
                                    brshDarkRed,
                                    topLabel.X,
                                    topLabel.Y);
                        }

                        // Only one gap of akEventOffset/3 separates this label from the rows,
                        // where the timeline branch uses two gaps.
                        topOffset += akEventOffset / 3;

                        // Now actually draw the events
                        var eventCount = 0;
                        var beginOffsetEvent = topOffset;
                        for (var curEvent = 0;
                            curEvent < category.m_eventList.Count;
                            curEvent++)
                        {
                            var ev = (CTIEvent)category.m_eventList[curEvent];
                            var point = new Point();
                            point.Y = topOffset;

                            // If we're printing event's...
                            // only print the event we need to print
                            if (this._printEvent == null || this._printEvent == ev) {
                                // This follows the same resume rule as the timeline branch: events
                                // before the saved one are passed over uncounted, and the saved
                                // event clears _printEvent.
                                this._printEvent = null;
                                eventCount++;
                                // calculate y position
                                topOffset = (int)(fontHeightEvent * 1.3) * eventCount + beginOffsetEvent;

                                // if needed, drop to new page
                                if (!this._screenPaint
                                    && topOffset > this._printBottom) {
                                        // A row ending below the printed margin saves this
                                        // category and event as the next page's start and stops
                                        // all further drawing.
                                        this._printCatIDX = curCat;
                                        this._printEvent = ev;
                                        drawMore = false;
                                        continue;
                                }

                                var eventString = ev.m_eventName;
                                // The font is recreated for each drawn event; the one still held
                                // at the end is disposed after the loop.
                                tempFont.Dispose();
                                tempFont = new Font("TI Uni", 10f);
                                var size = graphics.MeasureString(eventString, tempFont);

                                // Every event in this branch shares one x position,
                                // akEventOffset/5 past the left offset, since there is no timeline
                                // to place it against.
                                point.X = leftOffset;
                                point.X += (akEventOffset / 5);

                                // The hit rectangle uses the same 22 pixel lead and 2 pixel
                                // padding as in the timeline branch, in content coordinates.
                                var eventRect2 = new Rectangle(point.X - 22, point.Y - 2, (int)(size.Width + 4), (int)(size.Height + 4));

                                this._eventRects.Add(eventRect2);

                                if (curCat == this._parentForm._curCategoryIDX
                                    && curEvent == this._parentForm._curEventIDX) {
                                        // Here the recorded selection rectangle starts at the text
                                        // position itself, with no 6 pixel shift.
                                        curEventRect = new Rectangle(point.X, point.Y,
                                            (int)size.Width, (int)size.Height);
                                }

                                var drawLoc = new Point(point.X, point.Y);
                                var isInvisible = false;
                                // check to make sure printing or visible on the screen
                                if (this._screenPaint && drawLoc.Y < scrollRect.Bottom && drawLoc.Y + size.Height > scrollRect.Top) {
                                    // this is how we record the max width that we are going to need
                                    var endPoint = drawLoc.X + (int)size.Width;
                                    if (endPoint > entireWidth) {
                                        entireWidth = (uint)endPoint;
                                    }

                                    // adjust for scrolls
                                    point.Y -= scrollRect.Top;
                                    point.X -= scrollRect.Left;
                                    drawLoc.Y -= scrollRect.Top;
                                    drawLoc.X -= scrollRect.Left;
                                }
                                else if (this._screenPaint) {
                                    isInvisible = true;
                                }

                                // only draw if visible on screen
                                if (!isInvisible) {
                                    // now draw event
                                    if (curCat == this._parentForm._curCategoryIDX
                                        && curEvent == this._parentForm._curEventIDX) {
                                            // In this branch the selected event is highlighted in
                                            // printed output as well as on screen, and unselected
                                            // events get no white backing box.
                                            graphics.FillRectangle(
                                                brshBlue,
                                                drawLoc.X,
                                                drawLoc.Y,
                                                size.Width,
                                                size.Height);
                                            graphics.DrawString(
                                                eventString,
                                                tempFont,
                                                brshWhite,
                                                drawLoc);
                                    }
                                    else {
                                        graphics.DrawString(
                                            eventString,
                                            tempFont,
                                            blackbrush,
                                            drawLoc);
                                    }

                                    // now draw pic for event
                                    
                                    if (this._picture != null) {
                                        var bm1 = new Point(point.X - 15, point.Y + 2);
                                        var bm2 = new Point(
                                            (int)(bm1.X + fontHeightEvent * .8),
                                            bm1.Y);
                                        var bm3 = new Point(
                                            bm1.X,
                                            (int)(bm1.Y + fontHeightEvent * .8));
                                        Point[] parallel =
                                        {
                                            bm1,
                                            bm2,
                                            bm3
                                        };

                                        // same for every - original size of .bmp
                                        var src = new Rectangle(0, 0, 13, 13);
                                        var gu = GraphicsUnit.Pixel;

                                        // attach the .bmp to the page
                                        graphics.DrawImage(
                                            this._picture,
                                            parallel,
                                            src,
                                            gu);
                                    }
                                }
                            }
                        } // for
                        tempFont.Dispose();
                    } // else

                    // Gap after each category; with akEventOffset 75 it is 44 pixels.
                    topOffset += (int)(akEventOffset / 1.7);

                    // update variable for widths
                    if (widthCounter < entireWidth) {
                        // The widest category so far sets the horizontal content width used for
                        // the scroll range.
                        widthCounter = (int)entireWidth;
                    }
                } // if (ParentForm.m_showAllCategories || ParentForm.m_curCatIDX==i)
            } // for

            // now that all events are drawn...
            // set up scroll bars if drawing to screen
            if (this._screenPaint) {
                // The vertical range is the final topOffset, which is the full content height of
                // this paint. A bar whose content fits the client area while it sits at the top is
                // hidden.
                this.vScrollBar1.Maximum = topOffset;
                if (this.vScrollBar1.Maximum < this.ClientRectangle.Height && this.vScrollBar1.Value == 0) {
                    this.vScrollBar1.Hide();
                }
                else if (this.hScrollBar1.Maximum < this.ClientRectangle.Width && this.hScrollBar1.Value == 0) {
                    // adjust for size of vScrollBar1
                    var parent1 = this._parentForm.ClientRectangle;
                    // When the horizontal content also fits, only the vertical bar shows, and it
                    // spans nearly the parent's client height. The horizontal maximum tested here
                    // is the value left from the previous paint, because it is only updated
                    // further down.
                    this.vScrollBar1.Show();
                    this.vScrollBar1.Size = new Size(17, parent1.Bottom - parent1.Top - 27);
                    this.vScrollBar1.Location = new Point(parent1.Right - parent1.Left - 25, 0);
                }
                else {
                    // adjust for size of vScrollBar1 and hScrollBar1 combo
                    var parent1 = this._parentForm.ClientRectangle;
                    this.vScrollBar1.Show();
                    this.vScrollBar1.Size = new Size(17, parent1.Bottom - parent1.Top - 43);
                    this.vScrollBar1.Location = new Point(parent1.Right - parent1.Left - 25, 0);
                }

                // The horizontal range is the widest category plus 30 pixels. The show and
                // placement rules mirror the vertical bar, with both bars sized from the parent
                // form's client rectangle.
                this.hScrollBar1.Maximum = widthCounter + 30;
                if (this.hScrollBar1.Maximum < this.ClientRectangle.Width && this.hScrollBar1.Value == 0) {
                    this.hScrollBar1.Hide();
                }
                else if (this.vScrollBar1.Maximum < this.ClientRectangle.Height && this.vScrollBar1.Value == 0) {
                    // adjust for size of vScrollBar1
                    var parent1 = this._parentForm.ClientRectangle;
                    this.hScrollBar1.Show();
                    this.hScrollBar1.Size = new Size(parent1.Right - parent1.Left - 6, 16);
                    this.hScrollBar1.Location = new Point(0, parent1.Bottom - parent1.Top - 43);
                }
                else {
                    // adjust for size of vScrollBar1 and hScrollBar1 combo
                    var parent1 = this._parentForm.ClientRectangle;
                    this.hScrollBar1.Show();
                    this.hScrollBar1.Size = new Size(parent1.Right - parent1.Left - 25, 16);
                    this.hScrollBar1.Location = new Point(0, parent1.Bottom - parent1.Top - 43);
                }

                // A page click scrolls by a full client width or height; an arrow click scrolls by
                // one event row.
                this.hScrollBar1.LargeChange = this.ClientRectangle.Right - this.ClientRectangle.Left;
                this.hScrollBar1.SmallChange = (int)(fontHeightEvent * 1.3);
                this.vScrollBar1.LargeChange = this.ClientRectangle.Bottom - this.ClientRectangle.Top;
                this.vScrollBar1.SmallChange = (int)(fontHeightEvent * 1.3);

                // The rectangle is kept only when this paint drew the selected event; one still at
                // top 0 means no selected event was drawn, so the previous value stays.
                if (curEventRect.Top != 0 /* 0 is auto-assigned to a new Rectangle */ ) {
                    this._curEventRect = curEventRect;
                }
            } // if

            // Saved for UpdateLowestScroll, which has no Graphics object to measure with.
            this._fontPixelHeight = fontHeightEvent;
            nameDescFont.Dispose();
            topicTitleContent.Dispose();
            grayPen.Dispose();
            brshWhite.Dispose();
            blackbrush.Dispose();
            brshDarkBlue.Dispose();
            brshBlue.Dispose();
            brshDarkRed.Dispose();

            // An early stop leaves the resume state in place for the next page.
            if (!drawMore) {
                /* there was at least 1 more to do */
                return true;
            }

            // A complete pass clears the print resume state, so the next printout or paint starts
            // from the first category and event.
            this._printBottom = 0;
            this._printCatIDX = 0;
            this._printEvent = null;

            /* there were no more, reset */
            return false;
        }

        //
        // Scrolled_Vertical - we got some scrollage, mover
        //
        private void Scrolled_Vertical(
            [In] object sender,
            [In] ScrollEventArgs e)
        {
            // Invalidate followed by Update repaints at once, and PaintIt reads the new position
            // from the bar.
            Console.WriteLine(e.NewValue.ToString());
            this.Invalidate();
            this.Update();
        }

        //
        // Scrolled_Horizontal - we got some scrollage, mover
        //
        private void Scrolled_Horizontal(
            [In] object sender,
            [In] ScrollEventArgs e)
        {
            // The same immediate repaint as the vertical handler, with the new horizontal Value
            // read by PaintIt.
            Console.WriteLine(e.NewValue.ToString());
            this.Invalidate();
            this.Update();
        }

        //
        // Reset our scroll bar positions to the top left corner
        //
        public void ResetScrollBars() {
            // Only the positions are reset here; nothing is repainted, so the caller must repaint
            // if needed.
            this.vScrollBar1.Value = 0;
            this.hScrollBar1.Value = 0;
        }

        //
        // Compares our vertical scroll bar to the value it can max out at to ensure we don't
        // have a blank screen.
        //
        public void UpdateLowestScroll() {
            // Estimates the content height from category and event counts, without painting, and
            // pulls the vertical position back if it lies past the last screenful. The horizontal
            // position is always reset to zero.
            this.hScrollBar1.Value = 0;
            // The estimate uses a fixed spacing unit of 80 and the font height saved by the last
            // paint, not the measured akEventOffset that PaintIt uses. Before any paint the saved
            // height is 0, so event rows add nothing.
            var akEventOffset = 80;
            var akFontEvent = this._fontPixelHeight;
            var topOffset = akEventOffset;
            for (var curCat = 0;
                curCat < this._parentForm._topic.m_categoryList.Count;
                curCat++)
            {
                if (this._parentForm._showAllCategories
                    || this._parentForm._curCategoryIDX == curCat)
                {
                    // Now do the categories
                    topOffset += (akEventOffset / 2);
                    topOffset += (akEventOffset / 3);
                    var category =
                        (CCategory)this._parentForm._topic.m_categoryList[curCat];
                    // Example: one category of 10 events with font height 16 gives 80 + 40 + 26 +
                    // 200 + 47 = 393.
                    topOffset += (int)(akFontEvent * 1.3) * category.m_eventList.Count;
                    topOffset += (int)(akEventOffset / 1.7);
                }
            }
            // With 393 and a client height of 300 the last useful position is 93, so a scroll
            // position of 150 is pulled back to 93. A position at or below 93 is left alone, and a
            // negative limit is raised to 0.
            var farestVisibleOffset = topOffset -
                this.ClientRectangle.Height;
            if (this.vScrollBar1.Value > farestVisibleOffset) {
                if (farestVisibleOffset < 0) {
                    farestVisibleOffset = 0;
                }
                this.vScrollBar1.Value = farestVisibleOffset;
            }
        }

        //
        // Adjusts the scroll bars for where the selected event is.
        //
        public void AdjustScrollBars() {
            // Brings the selected event, as recorded in _curEventRect by the last screen paint,
            // into view with a 25 pixel margin, and repaints only if a position changed. Assigning
            // ScrollBar.Value outside Minimum to Maximum throws, so this relies on the ranges set
            // by the last paint.
            var vPos = this.vScrollBar1.Value;
            var hPos = this.hScrollBar1.Value;
            var scrollRect = new Rectangle(
                hPos,
                vPos,
                this.ClientRectangle.Right - this.ClientRectangle.Left,
                this.ClientRectangle.Bottom - this.ClientRectangle.Top);

            var adjusted = false;
            // An event that sits within the first screenful, less 25 pixels, scrolls the view to
            // the top.
            if (this._curEventRect.Top + 25
                < (this.ClientRectangle.Bottom - this.ClientRectangle.Top)) {
                    this.vScrollBar1.Value = 0;
                    adjusted = true;
            }
            else if (scrollRect.Top > this._curEventRect.Top) {
                // An event above the view is placed 25 pixels below the top edge.
                this.vScrollBar1.Value =
                    this._curEventRect.Top - 25;
                adjusted = true;
            }
            else if (scrollRect.Bottom - 25
                < this._curEventRect.Bottom) {
                    // An event below the view is placed so that its bottom sits 25 pixels above
                    // the view bottom. With client height 400, event top 900 and height 16, the
                    // position becomes 900 - (400 - 25 - 16) = 541, showing 541 to 941 with the
                    // event ending at 916.
                    var diff =
                        this._curEventRect.Top - (
                        this.ClientRectangle.Height - 25 -
                        this._curEventRect.Height);
                    if (diff >= 0) {
                        this.vScrollBar1.Value = diff;
                    }
                    else {
                        this.vScrollBar1.Value = 0;
                    }
                    adjusted = true;
            }
            // Horizontally, an event starting left of the view or ending past its right edge is
            // scrolled to 15 pixels before its left side.
            if (hPos > this._curEventRect.Left
                || scrollRect.Right < this._curEventRect.Right) {
                    this.hScrollBar1.Value = this._curEventRect.Left - 15;
                    adjusted = true;
            }
            if (adjusted) {
                this.Invalidate();
                this.Update();
            }
        }

        //
        // CopyEvent_Clicked
/////
        private void CopyEvent_Clicked(object sender, EventArgs e) {
            // The event menu handlers forward to the parent window, which acts on the selection
            // that MouseWent_Down set just before showing the menu.
            this._parentForm.CopyEvent();
        }

        //
        // PasteEvent_Clicked
/////
        private void PasteEvent_Clicked(object sender, EventArgs e) {
            this._parentForm.PasteEvent();
        }

        //
        // DeleteEvent_Clicked
/////
        private void DeleteEvent_Clicked(object sender, EventArgs e) {
            this._parentForm.DeleteEvent();
        }

        //
        // RenameEvent_Clicked
/////
        private void RenameEvent_Clicked(object sender, EventArgs e) {
            this._parentForm.RenameEvent();
        }

        //
        // CopyTimeline_Clicked
/////
        private void CopyTimeline_Clicked(object sender, EventArgs e) {
            // Timeline commands act on the category selected by the heading click, whose event
            // index MouseWent_Down set to 0.
            this._parentForm.CopyTimeline();
        }

        //
        // PasteTimeline_Clicked
/////
        private void PasteTimeline_Clicked(object sender, EventArgs e) {
            this._parentForm.PasteTimeline();
        }

        //
        // DeleteTimeline_Clicked
/////
        private void DeleteTimeline_Clicked(object sender, EventArgs e) {
            this._parentForm.DeleteTimeline();
        }

        //
        // RenameTimeline_Clicked
/////
        private void RenameTimeline_Clicked(object sender, EventArgs e) {
            this._parentForm.RenameTimeline();
        }

        //
        // SpellCheckerEvent_Clicked
/////
        private void SpellCheckerEvent_Clicked(
            [In] object sender,
            [In] EventArgs e)
        {
            // Spell checking runs in the parent window on the current selection, like the other
            // menu commands.
            this._parentForm.SpellCheckEvent();
        }

        //
        // SpellCheckerTimeline_Clicked
/////
        private void SpellCheckerTimeline_Clicked(
            [In] object sender,
            [In] EventArgs e)
        {
            this._parentForm.SpellCheckTimeline();
        }

        //
        // UpdateView - Brings us up to date
        //
        public void UpdateView() {
            // Repaints first, so that _curEventRect reflects the current selection, then adjusts
            // the scroll bars, which repaint again if they moved.
            this.Invalidate();
            this.Update();
            this.AdjustScrollBars();
        }

        //
        // Mouse_Hover
        //
        public void Mouse_Hover(object sender, EventArgs e) {
        }

        //
        // Mouse_Move - what to do when mouse moves - mostly to give text tooltips
        //
        // In:
        //     sender - ignored
        //     e - mouse coordinates, with respect to the window
        //

        public void Mouse_Move(
            [In] object sender,
            [In] MouseEventArgs e)
        {
            // Finds the event under the pointer by walking _eventRects in PaintIt's drawing order,
            // then shows its tooltip. The pointer is turned into content coordinates by adding the
            // scroll position.
            var y = this.vScrollBar1.Value;
            var x = this.hScrollBar1.Value;
            // The walk starts at the category PaintIt began drawing from: the parent's current one
            // when only it is shown, otherwise the first. Each rectangle maps to the next event
            // index, moving on to the next category once a category's events are used up.
            var catIDX = 0;
            if (!this._parentForm._showAllCategories) {
                catIDX = this._parentForm._curCategoryIDX;
            }

            var evtIDX = 0;
            var curCategory =
                (CCategory)this._parentForm._topic.m_categoryList[catIDX];
            var foundEvt = false;
            foreach (Rectangle box in this._eventRects) {
                if (box.Contains(e.X + x, e.Y + y)) {
                    this._toolTipX = e.X;
                    Console.WriteLine("clientLeft={0}", x);
                    // The tooltip anchor is the pointer's x and a point 30 pixels below the
                    // rectangle top, converted back to client coordinates by subtracting the
                    // vertical scroll.
                    this._toolTipY = box.Top + 30 - y;
                    foundEvt = true;
                    if (this._bToolTipActive) {
                        // Staying on the same event keeps the current tooltip; moving to a
                        // different event hides it before the new one is built.
                        if (this._toolTipEvent == evtIDX && this._toolTipCategory == catIDX) {
                            //  No change, just return
                            break;
                        }
                        else {
                            this.HideToolTip();
                        }
                    }

                    this._toolTipEvent = evtIDX;
                    this._toolTipCategory = catIDX;
                    this._bToolTipActive = true;
                    // The tooltip is requested at once through the same handler the timer's
                    // Elapsed event uses. The null event arguments are never read by
                    // OnShowToolTip.
                    OnShowToolTip(this, null);
                    break;
                }

                evtIDX++;
                if (evtIDX >= curCategory.m_eventList.Count) {
                    catIDX++;
                    // The walk stops once the category index passes the last category, so any
                    // further rectangles are not matched.
                    if (catIDX + 1 > this._parentForm._topic.m_categoryList.Count) {
                        break;
                    }
                    curCategory =
                        (CCategory)this._parentForm._topic.m_categoryList[catIDX];
                    evtIDX = 0;
                }
            }

            if (!foundEvt) {
                // The event that we are showing is no longer valid.
                if (this._bToolTipActive) {
                    // Leaving every event rectangle hides the tooltip and clears the active flag,
                    // so returning to the same event builds the tip again.
                    this.HideToolTip();
                    this._bToolTipActive = false;
                }
            }
        }

        //
        // HideToolTip - Hides the tooltip if it is currently visible.
        //
        private void HideToolTip() {
            // Clearing _needToShow stops the idle handler from making the tooltip visible again;
            // the Update calls repaint both the tooltip and this tab at once.
            this._needToShow = false;
            this.tooltip.Visible = false;
            this.tooltip.Invalidate();
            this.tooltip.Update();
            this.Update();
        }

        //
        // OnShowToolTip - event handler for when we are supposed to show the tooltip now.
        //
        private void OnShowToolTip(object sender, ElapsedEventArgs args) {
            // Looks up the event from the stored indices at call time, so those indices must still
            // be valid for the topic's current lists.
            var category =
                (CCategory)this._parentForm._topic.m_categoryList[this._toolTipCategory];
            this.ShowToolTip(
                (CTIEvent)category.m_eventList[this._toolTipEvent],
                this._toolTipX,
                this._toolTipY);
        }

        //
        // ShowToolTip - actually displays the tooltip.
        //
        // In:
        //     ev - CTIEvent to tool tip-a-rize!
        //     x - where along the x-axis  to display the tooltip
        //     y - where along the y-axsis to display the tooltip
        //
        private void ShowToolTip(
            [In] CTIEvent ev,
            [In] int x,
            [In] int y)
        {
            // Builds and shows a tooltip only when none is visible and the event has a
            // description. The text is the full date, a newline and the description, wrapped to
            // about 40 characters per line and limited in line count.
            if (!this.tooltip.Visible) {
                if (ev.m_eventDescription != "") {
                    // Tooltip also shows the full date
                    var eventDate =
                        this._parentForm._topic.ConvertEventDateToString(
                        ev,
                        true);
                    var toolTipString = eventDate + "\n" +
                        ev.m_eventDescription;
                    // toolTipString is the unwrapped remainder still to be wrapped, longTip is the
                    // whole text with the line breaks inserted so far, and totalShift is how far
                    // into longTip the remainder begins.
                    var longTip = toolTipString;
                    var totalShift = 0;
                    var lines = 1;
                    var truncated = false;
                    // do as long as the string is really too long - its not
                    // possible to get a simple 'length' stat from the control
                    // font to decide this, so we'll make lines too long and
                    // break them with newlines.
                    while (toolTipString.Length > 40) {
                        // After more than ten lines the text is cut two characters into the
                        // remainder and ends with an ellipsis.
                        if (lines > 10) {
                            longTip = longTip.Substring(0, totalShift + 2) + "...";
                            truncated = true;
                            break;
                        }

                        // See if there is a newline embedded in the string
                        // before we get to 40 characters
                        var foundNewline = false;
                        // A newline already present within the first 41 characters ends a line by
                        // itself, so the remainder moves past it while longTip stays unchanged.
                        for (var i = 0; i < toolTipString.Length; i++) {
                            if (i > 40) {
                                // Stop searching, we are at 40 already
                                break;
                            }

                            if (toolTipString[i].Equals('\n')) {
                                // Remove the first i chars (inclusive) from the tooltip
                                toolTipString = toolTipString.Substring(i + 1);
                                totalShift += i + 1;
                                lines++;

                                // Restart the loop completely
                                //   Done to prevent slipping past newlines when the string shifts
                                //   by one character and we're not looking sharp enough
                                foundNewline = true;
                                break;
                            }
                        }

                        // if no newline, look backwards for a space and call it good
                        if (!foundNewline) {
                            var gotCutoffIndex = false;
                            // Otherwise a break is sought from index 40 down to 11, taking the
                            // rightmost space or hyphen. A space is replaced by the newline,
                            // keeping longTip's length; a newline is inserted after a hyphen,
                            // lengthening longTip by one, hence totalShift grows by i + 2. A
                            // 50-character remainder with a space at 35 breaks there, leaving 14
                            // characters, which ends the loop.
                            for (var i = 40; i > 10; i--) {
                                if (toolTipString[i].Equals(' ')) {
                                    longTip = longTip.Substring(0, i + totalShift) + "\n" +
                                        longTip.Substring(i + totalShift + 1);
                                    toolTipString = toolTipString.Substring(i + 1);
                                    totalShift += i + 1;
                                    gotCutoffIndex = true;
                                    lines++;
                                    break;
                                }

                                if (toolTipString[i].Equals('-')) {
                                    longTip = longTip.Insert(i + totalShift + 1, "\n");
                                    toolTipString = toolTipString.Substring(i + 1);
                                    totalShift += i + 2;
                                    gotCutoffIndex = true;
                                    lines++;
                                    break;
                                }
                            }

                            // With no break point found, the character at index 40 is replaced by
                            // a newline and the remainder moves on by 41.
                            if (!gotCutoffIndex) {
                                longTip = longTip.Substring(0, 40 + totalShift) + "\n" +
                                    longTip.Substring(40 + totalShift + 1);
                                toolTipString = toolTipString.Substring(41);
                                totalShift += 41;
                                lines++;
                            }
                        }
                    }

                    // now, if there is a newline embedded
                    // *anywhere* in the string, count an
                    // extra line (this usually happens when
                    // there is only one word on the next
                    // line and it isn't really too long).
                    if (!truncated) {
                        // Each newline left in the final remainder adds one line to the height
                        // count.
                        for (var i = 0; i < toolTipString.Length; i++) {
                            if (toolTipString[i].Equals('\n')) {
                                lines++;
                            }
                        }
                    }

                    // A fresh tooltip form is created for each tip and the old one disposed. Its
                    // height is 12 pixels per counted line, and its width is fixed at 188.
                    this.tooltip.Dispose();
                    this.tooltip = new FrmToolTip();

                    // The anchor is converted from client to screen coordinates, since the tooltip
                    // is a separate form.
                    var pnt = this.PointToScreen(new Point(x, y));
                    this.tooltip.Message = longTip;
                    this.tooltip.Left = pnt.X;
                    this.tooltip.Top = pnt.Y;
                    this.tooltip.ClientSize = new System.Drawing.Size(188, lines * 12);

                    // After a 300 millisecond pause on the calling thread, the tip is shown only
                    // if the pointer is still within 40 pixels horizontally and 20 pixels
                    // vertically of the anchor, allowing for the 30 pixel offset added in
                    // Mouse_Move. Otherwise the positions are written to the console and nothing
                    // is shown.
                    Thread.Sleep(300); // small delay
                    var pnt1 = this.PointToClient(Control.MousePosition);

                    // give some padding to sizes - since drawing font is
                    // different than xy is in tooltip, x tolerance greater
                    if (this._toolTipX <= pnt1.X + 40
                        && this._toolTipX >= pnt1.X - 40
                        && this._toolTipY <= pnt1.Y + 30 + 20
                        && this._toolTipY >= pnt1.Y + 30 - 20)
                    {
                        this.tooltip.Visible = true;
                        this.tooltip.Update();
                    }
                    else {
                        Console.WriteLine("x={0}, y={1},_toolTipX={2}, _toolTipY={3}", pnt1.X, pnt1.Y, this._toolTipX, this._toolTipY);
                    }
                }
            }
        }

        //
        // MouseWent_Down
/////
        private void MouseWent_Down(object sender,
            System.Windows.Forms.MouseEventArgs e)
        {
            // Maps a click to an event or category heading through the hit lists from the last
            // paint, using the same index walk as Mouse_Move. A hit counts only strictly inside a
            // rectangle, with the rectangle's right edge extended by 50 pixels.
            var y = this.vScrollBar1.Value;
            var x = this.hScrollBar1.Value;
            // A right click on an event selects it, repaints so the highlight shows, and opens the
            // event menu at the pointer.
            if (e.Button == MouseButtons.Right) {
                var catIDX = 0;
                if (!this._parentForm._showAllCategories) {
                    catIDX = this._parentForm._curCategoryIDX;
                }

                var evtIDX = 0;
                var curCategory =
                    (CCategory)this._parentForm._topic.m_categoryList[catIDX];
                foreach (Rectangle box in this._eventRects) {
                    if (e.Y + y > box.Top && e.X + x > box.Left
                        && e.Y + y < box.Bottom && e.X + x
                        < box.Right + 50)
                    {
                        this._parentForm._curCategoryIDX = catIDX;
                        this._parentForm._curEventIDX = evtIDX;
                        this.Invalidate();
                        this.Update();
                        this._rightClickEventMenu.Show(this, new Point(e.X, e.Y));
                        break;
                    }

                    evtIDX++;
                    if (evtIDX >= curCategory.m_eventList.Count) {
                        catIDX++;
                        if (catIDX + 1 > this._parentForm._topic.m_categoryList.Count) {
                            break;
                        }
                        curCategory =
                            (CCategory)this._parentForm._topic.m_categoryList[catIDX];
                        evtIDX = 0;
                    }
                }

                // Do for all the cats
                catIDX = 0;
                // Category headings are checked after events. Each heading rectangle maps to the
                // next category index from the same starting point, and a hit selects that
                // category with event index 0 and opens the timeline menu.
                if (!this._parentForm._showAllCategories) {
                    catIDX = this._parentForm._curCategoryIDX;
                }

                var catTemp = 0;
                foreach (Rectangle box in this._catRects) {
                    if (e.Y + y > box.Top && e.X + x > box.Left
                        && e.Y + y < box.Bottom && e.X + x
                        < box.Right + 50)
                    {
                        this._parentForm._curCategoryIDX = catIDX;
                        this._parentForm._curEventIDX = catTemp;
                        this.Invalidate();
                        this.Update();
                        this._rightClickTimelineMenu.Show(
                            this,
                            new Point(e.X, e.Y));
                        break;
                    }

                    catIDX++;
                }
            }
            else if (e.Button == MouseButtons.Left) {
                // A left click clears the flag first, so a double click switches views only when
                // its own click hit an event.
                this._bFoundClick = false;
                // double click changes view
                var catIDX = 0;
                if (!this._parentForm._showAllCategories) {
                    catIDX = this._parentForm._curCategoryIDX;
                }

                var evtIDX = 0;
                var curCategory =
                    (CCategory)this._parentForm._topic.m_categoryList[catIDX];
                foreach (Rectangle box in this._eventRects) {
                    if (e.Y + y > box.Top && e.X + x > box.Left
                        && e.Y + y < box.Bottom && e.X + x
                        < box.Right + 50)
                    {
                        // select this one
                        this._parentForm._curCategoryIDX = catIDX;
                        this._parentForm._curEventIDX = evtIDX;
                        this.Invalidate();
                        this.Update();
                        this._bFoundClick = true;
                        break;
                    }

                    evtIDX++;
                    if (evtIDX >= curCategory.m_eventList.Count) {
                        catIDX++;
                        if (catIDX + 1 > this._parentForm._topic.m_categoryList.Count) {
                            break;
                        }
                        curCategory =
                            (CCategory)this._parentForm._topic.m_categoryList[catIDX];
                        evtIDX = 0;
                    }
                }
            }
        }

        //
        // GraphicalViewTab_DoubleClick
/////
        private void GraphicalViewTab_DoubleClick(object sender, EventArgs e) {
            // Windows Forms raises MouseDown before DoubleClick, so the flag reflects the second
            // click. A hit switches the parent's view control to the event view with that event
            // selected.
            if (this._bFoundClick) {
                this._parentForm._viewControl.SelectedIndex =
                    ChildWindow.EVENT_VIEW_IDX;
            }
        }

        //
        // GraphicalViewTab_Leave
/////
        private void GraphicalViewTab_Leave(object sender, EventArgs e) {
            // Nothing here!!!
        }


        //
        // GraphicalViewTab_MouseLeave
/////
        private void GraphicalViewTab_MouseLeave(object sender, EventArgs e) {
            // Hide tooltip here because the timer should still be running, so MouseMove
            // should run again.  We should give it a chance to catch the situation
            // where we are just moving the mouse around quickly (over events) so it doesn't
            // open the tooltip a bunch of times...
            this.tooltip.Visible = false;
        }

        //
        // Application_Idle
/////
        private void Application_Idle(object sender, EventArgs e) {
            // The idle handler makes the tooltip visible whenever _needToShow is set; HideToolTip
            // is where the flag is cleared.
            if (this._needToShow) {
                this.tooltip.Visible = true;
            }
        }
    }
}
