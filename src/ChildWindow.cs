/*
 * Holds one timeline topic in an MDI child form: a list of categories (timelines), each holding a
 * list of events, shown through a table tab, a graphical tab and an event tab. The command methods
 * called from the main window edit the topic through the current-category and current-event
 * indexes, set the modified flag, and then refresh the selected tab and the main window's category
 * list. Saving writes the topic as XML, or converts that XML into a device variable file, and
 * keeps the saved file open read-only between saves. Sending to a device or a class builds the
 * same variable file in a temp location. Closing asks to save changes and is refused while the
 * main window reports a transfer in progress.
 */
using TI.Utils;
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Windows.Forms;

namespace TImeSpan
{
	public partial class ChildWindow : System.Windows.Forms.Form
	{
		/// <summary>
		/// Read-only stream held on the saved file between saves. Because it is opened with
		/// FileShare.Read, other readers can open the file but writers cannot, so Save closes it
		/// before writing and reopens it afterwards.
		/// </summary>
		public FileStream	_fsLock;
		/// <summary>
		/// When true, Save also registers the saved file with the group named by _groupPath, after
		/// SplitPath has separated that path.
		/// </summary>
		public bool _isGroup;
		public string _groupPath;
	/// <summary>
	/// Path the topic is saved to. Closing_Topic shows only the part after the last backslash.
	/// </summary>
	protected string _pathName;
		/// <summary>
		/// Set by PathName only for paths that Util.IsDeviceEditPath accepts. Dispose deletes the
		/// file at this path.
		/// </summary>
		protected string _strDeviceEditPath;

		
		/// <summary>
		/// These are compared with _viewControl.SelectedIndex and match the order in which
		/// InitializeComponent adds the tabs: table, graphical, event. Any index other than the
		/// table or event index is handled as the graphical tab.
		/// </summary>
		public static byte TABLE_VIEW_IDX = 0;
		public static byte GRAPHICAL_VIEW_IDX = 1;
		public static byte EVENT_VIEW_IDX = 2;
		public ArrayList _catRectList;
		public ArrayList _rectList;

		// licence key of the spell checker
		private const int SPELLEX_LICENSE_KEY = 0;

		/// <summary>
		/// Bitmap read from the assembly manifest in ChildWindow_Load and drawn by OnPaint. It
		/// stays null until Load has run.
		/// </summary>
		private Image picture;
		public Topic _topic;
		/// <summary>
		/// Selected category in _topic.m_categoryList and selected event in that category's
		/// m_eventList. CurCategory and CurEvent index through these, so every command that shrinks
		/// a list moves them back into range.
		/// </summary>
		public int _curCategoryIDX;
		public int _curEventIDX;
		public string _curCategoryName;
		public string _curEventName;

		/// <summary>
		/// The editing commands set this, and Save clears it after writing a .tsd or .8xv path.
		/// Closing_Topic prompts to save only while it is set.
		/// </summary>
		public bool _isModified=false; //Flags whether minor changes have been made            
		public bool _showAllCategories=true;

		/// <summary>
		/// When true, Save delegates to SaveAs instead of writing in place. PathName sets it for
		/// device edit paths.
		/// </summary>
		public bool _newTopic;
		/// <summary>
		/// Set when the user picks Ignore in the close-all dialog.
		/// </summary>
		public bool _noToAll=false;
		/// <summary>
		/// Chooses the close-all dialog over the plain Yes/No/Cancel box in Closing_Topic.
		/// </summary>
		public bool _closingAll=false;
		/// <summary>
		/// Set whenever this window's close was cancelled, either by the user or by a failed save.
		/// </summary>
		public bool _cancelClose=false;

		private TableViewTab _tableView;
		private EventViewTab _eventView;
		public System.Windows.Forms.TabControl _viewControl;
		private GraphicalViewTab _graphicalView;
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// The ArrayList indexer throws ArgumentOutOfRangeException for an index outside the list.
		/// The setter replaces the list slot rather than changing the category in place.
		/// </summary>
		public CCategory CurCategory 
		{
			set
			{
				_topic.m_categoryList[_curCategoryIDX] = value;
			}
			get
			{
				return (CCategory) _topic.m_categoryList[_curCategoryIDX];
			}
		}
		/// <summary>
		/// Goes through CurCategory, so both indexes must be valid. Assigning replaces the entry in
		/// the event list, and existing references to the old event object are no longer in the
		/// list.
		/// </summary>
		public CTIEvent CurEvent 
		{
			set
			{
				CurCategory.m_eventList[_curEventIDX] = value;
			}

			get
			{
				return (CTIEvent) CurCategory.m_eventList[_curEventIDX];
			}
		}
        /// <summary>
        /// A device edit path also marks the topic modified and new. The next Save therefore goes
        /// to SaveAs instead of overwriting that path, and Dispose later deletes it.
        /// </summary>
        public string PathName
        {
            get
            {
                return _pathName;
            }
            set
            {
                _pathName = value;
                if (Util.IsDeviceEditPath(value))
                {
                    _strDeviceEditPath = value;
                    _isModified = true;
                    _newTopic = true;
                }
            }
        }
	public bool IsNewTopic
	{
		get {return _newTopic;}
	}
		/// <summary>
		/// The views get their back reference only after InitializeComponent has created them.
		/// _topic starts as a fresh Topic until a caller replaces it.
		/// </summary>
		public ChildWindow()
		{
			_isGroup = false;
			_newTopic = false;
			_curCategoryIDX = 0;
			_curEventIDX = 0;
			_rectList = new ArrayList();
			_catRectList = new ArrayList();
			InitializeComponent();
			_topic = new Topic();
			_eventView._parentForm = this;
			_tableView._parentForm = this;
			_graphicalView._parentForm = this;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// UnLockFile runs for both values of disposing, so the held stream is closed on either
			// path.
			UnLockFile();
			if( disposing )
			{
				//Delete the old temp files that were used for edit lock (only)

				if (Util.IsDeviceEditPath(_strDeviceEditPath))
				{
					// Only the device edit file is removed. A path set through PathName that is
					// not a device edit path is never deleted here.
					File.Delete(_strDeviceEditPath);
				}

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ChildWindow));
			this._tableView = new TImeSpan.TableViewTab();
			this._graphicalView = new TImeSpan.GraphicalViewTab();
			this._eventView = new TImeSpan.EventViewTab();
			this._viewControl = new System.Windows.Forms.TabControl();
			this._viewControl.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tableView
			// 
			this._tableView.AutoScroll = true;
			this._tableView.Location = new System.Drawing.Point(4, 22);
			this._tableView.Name = "_tableView";
			this._tableView.Size = new System.Drawing.Size(616, 364);
			this._tableView.TabIndex = 0;
			this._tableView.Text = "Table View";
			// 
			// _graphicalView
			// 
			this._graphicalView.Location = new System.Drawing.Point(4, 22);
			this._graphicalView.Name = "_graphicalView";
			this._graphicalView.Size = new System.Drawing.Size(616, 364);
			this._graphicalView.TabIndex = 1;
			this._graphicalView.Text = "Graphical View";
			// 
			// _eventView
			// 
			this._eventView.AutoScroll = true;
			this._eventView.Location = new System.Drawing.Point(4, 22);
			this._eventView.Name = "_eventView";
			this._eventView.Size = new System.Drawing.Size(616, 364);
			this._eventView.TabIndex = 2;
			this._eventView.Text = "Event View";
			this._eventView.Visible = false;
			this._eventView.Click += new System.EventHandler(this._eventView_Click);
			// 
			// _viewControl
			// 
			this._viewControl.Controls.Add(this._tableView);
			this._viewControl.Controls.Add(this._graphicalView);
			this._viewControl.Controls.Add(this._eventView);
			this._viewControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this._viewControl.ItemSize = new System.Drawing.Size(65, 18);
			this._viewControl.Location = new System.Drawing.Point(0, 0);
			this._viewControl.Name = "_viewControl";
			this._viewControl.SelectedIndex = 0;
			this._viewControl.Size = new System.Drawing.Size(624, 390);
			this._viewControl.TabIndex = 0;
			this._viewControl.SelectedIndexChanged += new System.EventHandler(this.tabIndex_Changed);
			// 
			// ChildWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(624, 390);
			this.Controls.Add(this._viewControl);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(620, 350);
			this.Name = "ChildWindow";
			this.Text = "ChildWindow";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Closing_Topic);
			this.SizeChanged += new System.EventHandler(this.Size_Changed);
			this.Load += new System.EventHandler(this.ChildWindow_Load);
			this.Activated += new System.EventHandler(this.Form_Activated);
			this._viewControl.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#region Events
		/// <summary>
		/// The table tab is filled first because it is the tab selected when the form opens
		/// (SelectedIndex 0). The bitmap comes from the manifest resource named in the string.
		/// </summary>
		private void ChildWindow_Load(object sender, System.EventArgs e)
		{
			_tableView.UpdateData();
			
			Assembly asmCurrentlyExecuting = Assembly.GetAssembly(this.GetType());
			Stream streamResourceData =
				asmCurrentlyExecuting.GetManifestResourceStream("TImeSpan.listItemEvent12.bmp");
			picture = new Bitmap(streamResourceData) ;
		}

		private void graphicalView_Click(object sender, System.EventArgs e)
		{

		}
		/// <summary>
		/// Refreshes only the tab just selected, because other tabs are not kept current while
		/// hidden. The graphical tab is repainted synchronously by Invalidate plus Update, and its
		/// scroll bars are recomputed after that.
		/// </summary>
		private void tabIndex_Changed(object sender, System.EventArgs e)
		{
			TabControl a=(TabControl) sender;
			if (a.SelectedIndex==EVENT_VIEW_IDX)
			{
				_eventView.UpdateData();
			}
			else if (a.SelectedIndex==TABLE_VIEW_IDX)
			{
				_tableView.UpdateData();
			}
			else
			{
				_graphicalView.Invalidate();
				_graphicalView.Update();
				_graphicalView.AdjustScrollBars();
			}
		}

		/// <summary>
		/// Draws the bitmap at the fixed client point (120,120) after the base painting. That
		/// constant is never Point.Empty, so only a null picture skips the draw.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{

			Point _iconXY = new Point(120,120);
			base.OnPaint(e);
			if (picture != null && _iconXY != System.Drawing.Point.Empty)
				e.Graphics.DrawImage(picture, _iconXY);
		}
		#endregion
		#region General View Commands
		/// <summary>
		/// The dialog is filled from the topic, and values are read back only on OK. Convert.ToByte
		/// throws FormatException or OverflowException on text that is not a whole number from 0 to
		/// 255, and Convert.ToInt32 does the same for the year. Author and version are already
		/// assigned when such a throw happens, and nothing here catches it.
		/// </summary>
		public void Show_Properties()
		{
			TopicProperties pr = new TopicProperties();
			pr.Tag = this;
			pr._createdBy.Text = _topic.m_author;
			pr._versionNumber.Text = _topic.m_versionMajor;
			pr._day.Text = _topic.day.ToString();
			pr._month.Text = _topic.month.ToString();
			pr._year.Text = _topic.year.ToString();
			pr._topicName.Text = _topic.m_titleName;
			if (pr.ShowDialog() == DialogResult.OK)
			{
				_topic.m_author = pr._createdBy.Text;
				_topic.m_versionMajor = pr._versionNumber.Text;
				_topic.day = Convert.ToByte(pr._day.Text);
				_topic.month = Convert.ToByte(pr._month.Text);
				_topic.year = Convert.ToInt32(pr._year.Text);
				_topic.m_titleName = pr._topicName.Text;
				// The window caption follows the new topic name.
				Text = pr._topicName.Text;
				_isModified=true;
				UpdateActiveView();
			}

		}

		/// <summary>
		/// Loads the topic's display flags into the dialog. After OK, writes them back and trims
		/// every event's date to match through UpdateEventDates, then refreshes the view.
		/// </summary>
		public void Show_DateFormat()
		{
			DateFormatDlg 	dlg=new DateFormatDlg();
			dlg._monthCheckBox.Checked = _topic.m_showMonth;
			dlg._dayCheckBox.Checked = _topic.m_showDay;
			dlg._hourCheckBox.Checked = _topic.m_showHour;
			dlg._minuteCheckBox.Checked = _topic.m_showMinute;
			dlg._yearCheckBox.Checked = _topic.m_showYear;
			dlg._DDMMYYYYRadio.Checked = _topic.m_DDMMYYYYMode;
			dlg._MMDDYYRadio.Checked = !_topic.m_DDMMYYYYMode;
			// When no era is shown, the era box keeps its designer state and BC/AD is preselected
			// as the choice offered.
			if (_topic.m_showBCAD)
			{
				dlg._eraCheckBox.Checked = true;
				dlg._radioBCAD.Checked = true;
				dlg._radioBCECE.Checked = false;
			}
			else if (_topic.m_showBCECE)
			{
				dlg._eraCheckBox.Checked = true;
				dlg._radioBCAD.Checked = false;
				dlg._radioBCECE.Checked = true;
			} 
			else
			{
				dlg._radioBCAD.Checked=true;
			}

			dlg._radioAMPM.Checked = !_topic.m_24HourMode;
			dlg._24HourRadio.Checked = _topic.m_24HourMode;

			// The era flags from before the change tell AdjustEvent which way to convert event
			// dates. They must be read before the dialog's values are written into the topic.
			bool was_showBCAD = _topic.m_showBCAD;
			bool was_showBCECE = _topic.m_showBCECE;


			if (dlg.ShowDialog() == DialogResult.Cancel)
				return;

			// Set after any OK, even if no setting changed.
			_isModified=true;
			_topic.m_showMonth = dlg._monthCheckBox.Checked;
			_topic.m_showDay = dlg._dayCheckBox.Checked;
			_topic.m_showHour = dlg._hourCheckBox.Checked;
			_topic.m_showMinute = dlg._minuteCheckBox.Checked;
			_topic.m_showYear = true;  //Year always shown
			_topic.m_DDMMYYYYMode = dlg._DDMMYYYYRadio.Checked;
			// Era box on with BC/AD picked selects BC/AD. Era box on with the other radio selects
			// BCE/CE. Era box off falls through to the refusal check below.
			if (dlg._eraCheckBox.Checked	&& dlg._radioBCAD.Checked)
			{
				_topic.m_showBCAD = true;
				_topic.m_showBCECE = false;
			}
			else if (dlg._eraCheckBox.Checked	&& !dlg._radioBCAD.Checked)
			{
				_topic.m_showBCECE = true;
				_topic.m_showBCAD = false;
			}
			else
			{
				// Turning era display off is refused while any event is BC or BCE. Once the era is
				// hidden, such a date could no longer be told apart from an AD or CE date. The
				// other settings already taken from the dialog still apply to the events.
				if (_topic.m_showBCECE || _topic.m_showBCAD)
				{
					for (int i = 0; i < _topic.m_categoryList.Count; i++)
					{
						CCategory 	c = (CCategory) _topic.m_categoryList[i];
						for (int j=0; j<c.m_eventList.Count; j++)
						{
							CTIEvent	t = (CTIEvent) c.m_eventList[j];
							// ADBC false marks a BC date under BC/AD display, and BCECE true marks
							// a BCE date. The first such event found ends the search.
							if (_topic.m_showBCAD && !t.m_eventDate.ADBC)
							{
								MessageBox.Show(Resource.IDS_MUSTDELETEBCELEMENTS);
								// On refusal the era flags keep their old values, so passing them
								// as the "was" values means AdjustEvent makes no era change. The
								// 24-hour and AM/PM choices are not applied on this path.
								UpdateEventDates(was_showBCAD, was_showBCECE, null);
								UpdateActiveView();
								return;
							}
							if (_topic.m_showBCECE && t.m_eventDate.BCECE)
							{
								MessageBox.Show(Resource.IDS_MUSTDELETEBCEELEMENTS);
								UpdateEventDates(was_showBCAD, was_showBCECE, null);
								UpdateActiveView();
								return;
							}
						}
					} 
				}
				// Reached only when no era was shown or no event is BC or BCE, so both era flags
				// can be cleared.
				_topic.m_showBCECE = _topic.m_showBCAD = false;
			}
			_topic.m_24HourMode = dlg._24HourRadio.Checked;
			_topic.m_showAMPM = dlg._radioAMPM.Checked;

			UpdateEventDates(was_showBCAD, was_showBCECE, null);
			UpdateActiveView();
		}
		
		/// <summary>
		/// Walks every event of this window's _topic, whatever inTopic is. inTopic, or _topic when
		/// it is null, only supplies the display settings that AdjustEvent applies.
		/// </summary>
		public void UpdateEventDates(bool was_showBCAD, bool was_showBCECE, Topic inTopic)
		{
		  
		  Topic ourTopic = null;
		  if (inTopic == null)
			ourTopic = _topic;
		  else
			ourTopic = inTopic;

		  for (int i=0; i<_topic.m_categoryList.Count; i++)
		  {
			CCategory	c = (CCategory) _topic.m_categoryList[i];

			for (int j=0; j<c.m_eventList.Count; j++)
			{
			  CTIEvent	t = (CTIEvent) c.m_eventList[j];
			  AdjustEvent(t, was_showBCAD, was_showBCECE, ourTopic);
			}
		  }
		}

  
		/// <summary>
		/// A date part the topic hides is reset to a neutral value and marked not shown: month and
		/// day become 1, hour and minute become 0. A part that becomes shown again is not switched
		/// back on here.
		/// </summary>
		public void AdjustEvent(CTIEvent tiEvent, bool was_showBCAD, bool was_showBCECE, Topic inTopic)
		{
			
		  Topic ourTopic = null;
		  if (inTopic == null)
			ourTopic = _topic;
		  else
			ourTopic = inTopic;


		  if (! ourTopic.m_showMonth)
		  {
			tiEvent.m_eventDate.month = 1;
			tiEvent.m_eventDate.showMonth = false;
		  }

		  if (! ourTopic.m_showDay)
		  {
			tiEvent.m_eventDate.day = 1;
			tiEvent.m_eventDate.showDay = false;
		  }

		  if (! ourTopic.m_showHour)
		  {
			tiEvent.m_eventDate.hour = 0;
			tiEvent.m_eventDate.showHour = false;
		  }

		  if (! ourTopic.m_showMinute)
		  {
			tiEvent.m_eventDate.minute = 0;
			tiEvent.m_eventDate.showMinute = false;
		  }

		  // Era conversion happens only when an era system goes from shown to hidden. Example:
		  // moving from BC/AD to BCE/CE with ADBC false sets BCECE true, so the date stays before
		  // year one. The BCE/CE block below is then skipped because BCE/CE is now shown. Turning
		  // BC/AD off with no era left sets ADBC true.
		  if (! ourTopic.m_showBCAD)
		  {
			if (was_showBCAD)
			{
			  if (ourTopic.m_showBCECE)
				tiEvent.m_eventDate.BCECE = !tiEvent.m_eventDate.ADBC;
			  else
				tiEvent.m_eventDate.ADBC = true;
			}
		  }

		  // Mirror of the block above. Leaving BCE/CE for BC/AD turns a BCE date (BCECE true) into
		  // ADBC false. Turning BCE/CE off with no era left clears BCECE.
		  if (!ourTopic.m_showBCECE)
		  {
			if (was_showBCECE)
			{
			  if (ourTopic.m_showBCAD)
				tiEvent.m_eventDate.ADBC = !tiEvent.m_eventDate.BCECE;
			  else
				tiEvent.m_eventDate.BCECE = false;
			}
		  }
		}
		/// <summary>
		/// Keeps the main window's category list in step with the child just activated. MdiParent
		/// must be a FrmMain, or the cast throws.
		/// </summary>
		public void Form_Activated(object sender,System.EventArgs e)
		{
			FrmMain main=(FrmMain) this.MdiParent;
			main.Update_CategoryList(this);
		}
		/// <summary>
		/// Like tabIndex_Changed, but the table tab also restores its scroll position. The main
		/// window's category list is refreshed afterwards whichever tab is shown.
		/// </summary>
		public void UpdateActiveView()
		{
			if (_viewControl.SelectedIndex==ChildWindow.EVENT_VIEW_IDX)
			{
				_eventView.UpdateData();
			}
			else if (_viewControl.SelectedIndex==ChildWindow.TABLE_VIEW_IDX)
			{
				_tableView.UpdateData();
				_tableView.UpdateScrollPos();
			}
			else
			{		
					_graphicalView.Invalidate();
					_graphicalView.Update();
					_graphicalView.AdjustScrollBars();
			}
			FrmMain main=(FrmMain) this.MdiParent;
			main.Update_CategoryList(this);
		}
		#endregion
		#region Printing
		/// <summary>
		/// The event tab and the graphical tab both print through the graphical view, and only the
		/// table tab prints its own content. Print_Setup and Print_Preview below dispatch the same
		/// way.
		/// </summary>
		public void Print_Topic()
		{
			if (_viewControl.SelectedIndex==ChildWindow.EVENT_VIEW_IDX)
			{
				_graphicalView.Print_Topic();

			}
			else if (_viewControl.SelectedIndex==ChildWindow.TABLE_VIEW_IDX)
			{
				_tableView.Print_Topic();
			}
			else
			{		
				_graphicalView.Print_Topic();
			}
				
		}

		public void Print_Setup()
		{
			if (_viewControl.SelectedIndex==ChildWindow.EVENT_VIEW_IDX)
			{
				_graphicalView.Print_Setup();

			}
			else if (_viewControl.SelectedIndex==ChildWindow.TABLE_VIEW_IDX)
			{
				_tableView.Print_Setup();
			}
			else
			{		
				_graphicalView.Print_Setup();
			}	
		}
		public void Print_Preview()
		{
			if (_viewControl.SelectedIndex==ChildWindow.EVENT_VIEW_IDX)
			{
				_graphicalView.Print_Preview();

			}
			else if (_viewControl.SelectedIndex==ChildWindow.TABLE_VIEW_IDX)
			{
				_tableView.Print_Preview();
			}
			else
			{		
				_graphicalView.Print_Preview();
			}	
		}
		#endregion
		#region Event-Commands
		/// <summary>
		/// The limit is checked before the clipboard, so a full category shows the maximum message
		/// even when nothing has been copied. An empty clipboard returns false without a message.
		/// The index that InsertEvent returns becomes the current event.
		/// </summary>
		public bool PasteEvent()
		{
			if (CurCategory.m_eventList.Count >= Resource.MAX_EVENTS)
			{
				MessageBox.Show(Resource.IDS_MAXIMUM_EVENTS, "TImeSpan");
				return false;
			}
			FrmMain main=(FrmMain) this.MdiParent;
			CTIEvent tmp;
			tmp=main.CopiedEvent;
			if (tmp==null) return false;
			int temp=_topic.InsertEvent(CurCategory, tmp);
			_curEventIDX=temp;
			_isModified=true;
			UpdateActiveView();
			return true;
		}

		public void CopyEvent()
		{
			// The slot is on the MDI parent, so a paste in any child window of that parent reads
			// the same event.
			FrmMain main=(FrmMain) this.MdiParent;
			// CopiedEvent keeps a copy, so edits made after copying are not carried into the paste.
			main.CopiedEvent=CurEvent;
		}


		/// <summary>
		/// Refuses to remove the last event, so every category keeps at least one and CurEvent
		/// stays valid at index 0. After removal the index steps back by one unless it is already
		/// 0. Example: with three events, removing index 2 leaves index 1. Removing index 0 leaves
		/// index 0, which is now the former second event.
		/// </summary>
		public bool DeleteEvent()
		{
			
			if (CurCategory.m_eventList.Count==1)
			{
				MessageBox.Show(Resource.IDS_MINIMUM_EVENTS, "TImeSpan");
				return false;
			}
			DialogResult result;
			result=MessageBox.Show(Resource.IDS_DELETE_EVENT_QUESTION, "TImeSpan",MessageBoxButtons.YesNo);
			if (result==DialogResult.No) return false;
			CurCategory.m_eventList.RemoveAt(_curEventIDX);
			if (_curEventIDX>0)
				_curEventIDX--;
			UpdateActiveView();
			_isModified=true;
			return true;
		}
		#endregion
		#region Timeline Commands
		/// <summary>
		/// Like CopyEvent, but for the current category. The parent's slot is shared by all of its
		/// child windows.
		/// </summary>
		public void CopyTimeline()
		{
			FrmMain main=(FrmMain) this.MdiParent;
			main.CopiedCategory=CurCategory;
		}

		/// <summary>
		/// The pasted category is appended at the end. The current category and event indexes are
		/// left where they were.
		/// </summary>
		public bool PasteTimeline()
		{
			if (_topic.m_categoryList.Count >= Resource.MAX_TIMELINES)
			{
				MessageBox.Show(Resource.IDS_MAXIMUM_TIMELINES, "TImeSpan");
				return false;
			}
			CCategory tmp;
			FrmMain main=(FrmMain) this.MdiParent;
			tmp=main.CopiedCategory;

			if (tmp==null) return false;
			// CopiedCategory hands out a new copy each time, so each paste adds a timeline of its
			// own.
			_topic.m_categoryList.Add(tmp);
			UpdateActiveView();
			_isModified=true;
			return true;
		}

		/// <summary>
		/// Same last-one rule as DeleteEvent, with the same step-back of the index. The event index
		/// resets to 0 because the old value referred to the removed category's event list.
		/// </summary>
		public bool DeleteTimeline()
		{
			
			if (_topic.m_categoryList.Count==1)
			{
				MessageBox.Show(Resource.IDS_MINIMUM_TIMELINES, "TImeSpan");
				return false;
			}
			DialogResult result;
			result=MessageBox.Show(Resource.IDS_DELETE_TIMELINE_QUESTION, "TImeSpan",MessageBoxButtons.YesNo);
			if (result==DialogResult.No) return false;
			_topic.m_categoryList.RemoveAt(_curCategoryIDX);
			if (_curCategoryIDX>0)
				_curCategoryIDX--;
			_curEventIDX=0;
			UpdateActiveView();
			_isModified=true;
			return true;
		}

		public bool RenameTimeline()
		{
			// Passing the field by ref works because CurCategory returns the category object
			// itself, so the dialog result is written straight into it.
			if (RenameTimelineDlg(ref this.CurCategory.m_categoryName)==false) return false;
			UpdateActiveView();
			_isModified=true;
			return true;
		}

		/// <summary>
		/// Returns false and leaves name unchanged on Cancel. On OK the "_enter_" test is
		/// case-sensitive, and every occurrence is replaced: "a_enter_b" becomes "a_Enter_b". The
		/// name is still accepted after the warning.
		/// </summary>
		public bool RenameTimelineDlg(ref string name)
		{
			NewTimelineDlg newTimelineDlg=new NewTimelineDlg();
			newTimelineDlg._TimeLineName=name;
			if(newTimelineDlg.ShowDialog()==DialogResult.OK)
			{
				name=newTimelineDlg._TimeLineName;
				if (name.IndexOf("_enter_") >= 0)
				{
					MessageBox.Show(Resource.IDS_INVALIDENTER);
					name = name.Replace("_enter_", "_Enter_");
				}
			}
			else  return false;
			return true;
		}

		/// <summary>
		/// Unlike timeline names, event names get no "_enter_" check here.
		/// </summary>
		public bool RenameEvent()
		{
			NewEventNameDlg	   newEventDlg=new NewEventNameDlg();
			newEventDlg._EventName=this.CurEvent.m_eventName;
			if(newEventDlg.ShowDialog()==DialogResult.OK)
			{
				this.CurEvent.m_eventName=newEventDlg._EventName;
				_isModified=true;
				UpdateActiveView();
			}
			else return false;
			return true;
		}

		/// <summary>
		/// Each new timeline starts with one event, which keeps the at-least-one-event rule that
		/// DeleteEvent relies on. The year is always 2003, and month, day, hour and minute come
		/// from the clock only where the topic shows them. Example: at 14:37 on 5 March with all
		/// parts shown, the event reads 5 March 2003 14:37. With hours hidden, hour stays 1 and
		/// showHour is false.
		/// </summary>
		public bool NewTimeline()
		{
			if (_topic.m_categoryList.Count >= Resource.MAX_TIMELINES)
			{
				MessageBox.Show(Resource.IDS_MAXIMUM_TIMELINES);
				return false;
			}
			NewTimelineDlg 	newTimelineDlg=new NewTimelineDlg();
			if(newTimelineDlg.ShowDialog()==DialogResult.OK)
			{
				CTIEvent tiEvent = new CTIEvent();
				tiEvent.m_eventName="Event Name";
				tiEvent.m_eventDescription="";

				DateTime dt=DateTime.Now;

				tiEvent.m_eventDate.month=1;
				tiEvent.m_eventDate.day=1;
				tiEvent.m_eventDate.hour=1;
				tiEvent.m_eventDate.minute=0;
				tiEvent.m_eventDate.floatYear = 2003;

				if (_topic.m_showMonth)
				  tiEvent.m_eventDate.month = (byte) dt.Month;
				else
				  tiEvent.m_eventDate.showMonth = false;
				if (_topic.m_showDay)
				  tiEvent.m_eventDate.day = (byte) dt.Day;
				else
				  tiEvent.m_eventDate.showDay = false;
				if (_topic.m_showHour)
				  tiEvent.m_eventDate.hour = (byte) dt.Hour;
				else
				  tiEvent.m_eventDate.showHour = false;
				if (_topic.m_showMinute)
				  tiEvent.m_eventDate.minute = (byte) dt.Minute;
				else
				  tiEvent.m_eventDate.showMinute = false;
				tiEvent.m_eventDate.ADBC=true;
				tiEvent.m_eventDate.BCECE=false;
				tiEvent.m_eventDate.million=false;
				tiEvent.m_eventDate.billion=false;
				CCategory category = new CCategory();
				category.m_categoryName=newTimelineDlg._TimeLineName;
				category.m_eventList.Add(tiEvent);
				// ArrayList.Add returns the new index, which becomes the current category, with
				// its single event at index 0.
				int newIndex = _topic.m_categoryList.Add(category);
				_isModified=true;
				_curCategoryIDX=newIndex;
				_curEventIDX=0;
				UpdateActiveView();
				return true;
			}
			return false;
		}
		#endregion
		#region Event Commands
		/// <summary>
		/// The template is the last event of the current category, not the selected event. Indexing
		/// Count-1 relies on the category never being empty.
		/// </summary>
		public bool NewEvent()
		{
			if (CurCategory.m_eventList.Count >= Resource.MAX_EVENTS)
			{
				MessageBox.Show(Resource.IDS_MAXIMUM_EVENTS);
				return false;
			}
			CTIEvent currentEvent = (CTIEvent) CurCategory.m_eventList[CurCategory.m_eventList.Count-1];

			CTIEvent newEvent = new CTIEvent();
			newEvent.m_eventName="Event Name";

			int sequence = 1;
			string temp=newEvent.m_eventName;
			CTIEvent testEvent;
			// The scan restarts from the top after every rename, so a number is kept only once no
			// event has that name. Example: with "Event Name" and "Event Name1" present, the first
			// match gives "Event Name1", the restart finds that too and gives "Event Name2", and
			// the next pass finds nothing.
			for (int i=0; i<CurCategory.m_eventList.Count; i++)
			{
				testEvent = (CTIEvent) CurCategory.m_eventList[i];
				if (testEvent.m_eventName.Equals(newEvent.m_eventName))
				{
					newEvent.m_eventName = String.Format("{0}{1}", temp, sequence++);
					i = -1;
				}
			}
			Console.WriteLine("CreateNewEvent: Done name generation");

			newEvent.m_eventDescription="";
			// Defaults first. Each part is then copied from the template only when both the topic
			// and the template show it, and otherwise it is marked hidden.
			newEvent.m_eventDate.month=newEvent.m_eventDate.day=newEvent.m_eventDate.hour=1;
			newEvent.m_eventDate.minute=0;
			newEvent.m_eventDate.floatYear = currentEvent.m_eventDate.floatYear;
			newEvent.m_bApprox=currentEvent.m_bApprox;
			newEvent.m_bPlural=currentEvent.m_bPlural;
			if (_topic.m_showMonth && currentEvent.m_eventDate.showMonth)
			  newEvent.m_eventDate.month = currentEvent.m_eventDate.month;
			else
			  newEvent.m_eventDate.showMonth = false;
			if (_topic.m_showDay && currentEvent.m_eventDate.showDay)
			  newEvent.m_eventDate.day = currentEvent.m_eventDate.day;
			else
			  newEvent.m_eventDate.showDay = false;
			if (_topic.m_showHour && currentEvent.m_eventDate.showHour)
			  newEvent.m_eventDate.hour = currentEvent.m_eventDate.hour;
			else
			  newEvent.m_eventDate.showHour = false;
			if (_topic.m_showMinute && currentEvent.m_eventDate.showMinute)
			  newEvent.m_eventDate.minute = currentEvent.m_eventDate.minute;
			else
				newEvent.m_eventDate.showMinute = false;
			newEvent.m_eventDate.ADBC=currentEvent.m_eventDate.ADBC;
			newEvent.m_eventDate.BCECE=currentEvent.m_eventDate.BCECE;
			newEvent.m_eventDate.million=currentEvent.m_eventDate.million;
			newEvent.m_eventDate.billion=currentEvent.m_eventDate.billion;
			// The event is added only if the date dialog returns OK. The index from InsertEvent is
			// not stored, so the selection does not move to the new event.
			EventDate dlg = new EventDate(this._topic, newEvent);
			Console.WriteLine("above new dialog");
			if(dlg.ShowDialog()==DialogResult.OK)
			{
				_topic.InsertEvent(CurCategory, newEvent);
				_isModified=true;
				UpdateActiveView();
			}
			else return false;
			return true;
		} 

		public void ResetGraphicalScrollBars()
		{
			_graphicalView.ResetScrollBars();
		}

		#endregion
		#region Saving and Sending
		public bool Save()
		{
			// A new or device-edit topic has no path to overwrite, so SaveAs picks one.
			if (_newTopic)
			{
				return SaveAs();
			}
			// The held stream must be closed first, or the write would be blocked by this window's
			// own lock.
			UnLockFile();
			// The extension is matched as a substring of the lowercased path, so "C:\T\WARS.TSD"
			// matches ".tsd". A path with neither extension writes nothing but still locks the
			// file and returns true.
			String tempFile = _pathName.ToLower();

			//if it is a Device 84+ save or if it is a 83+ device where the file is in the flash memory
			if (tempFile.IndexOf(".tsd") >= 0) 
			{
				FileSpan.WriteTimeLineXML(_topic, _pathName);
				_isModified=false;
			}
			else if (tempFile.IndexOf(".8xv") >= 0) 
			{
				// The size limit is checked before any conversion. Every failure path relocks the
				// file so it stays held as before the call.
				UInt32 nFilesize = _topic.GetSize();
				if (nFilesize > Resource.MAX_FILESIZE_83PLUS)
				{
					MessageBox.Show(Resource.IDS_TOOBIG_TOSAVE, Resource.IDS_APP_TITLE);
					LockFile(_pathName);
					return false;
				}

				// GetTempFileName creates an empty file. The XML goes there, is converted into the
				// variable file at _pathName, and is then deleted.
				String strTemp = Path.GetTempFileName();

				FileSpan.WriteTimeLineXML(_topic, strTemp);

				TIMESERVLib.SpanClass svObj = new TIMESERVLib.SpanClass();
				Int32 lRes = 0;
				lRes = svObj.ConvertXMLToAppVar(strTemp, _pathName, _topic.m_titleName);
				File.Delete(strTemp);

				// That result code shows the file-too-big message, and the sharing code shows the
				// sharing message. Any other code counts as success.
				if (lRes == 131085)
				{
					MessageBox.Show(Resource.IDS_FILE_TOOBIG, "TImeSpan");
					LockFile(_pathName);
					return false;
				}
				else if (lRes == Resource.FILE_SHARING_EXCEPTION)
				{
					MessageBox.Show(Resource.IDS_FILE_SHARING_EXCEPTION, "TImeSpan");
					LockFile(_pathName);
					return false;
				}
				else
				{
					_isModified=false;
				}
			}

			TIGroupMgrLib.FileManagerClass fm;
			string group;
			string svFilePath = null;

			if(_isGroup)
			{
				fm = new TIGroupMgrLib.FileManagerClass();

				group = _groupPath;
				fm.SplitPath(ref group,out svFilePath);
				fm.AddFiles(group,_pathName, "");

			}

			// Reached after both extension branches, after the group step, and for other paths, so
			// the lock is restored whenever Save returns true.
			LockFile(_pathName);
			return true;
		}

		/// <summary>
		/// Example: "C:\x\WARS.8xv" gives "WARS".
		/// </summary>
		public string GetVarNameFromPath(string strFilePath)
		{
			string varName = Path.GetFileNameWithoutExtension(strFilePath);
			
			return varName; 
		}
		
		/// <summary>
		/// Sets intResult to 1 to accept the chosen name and to 0 to reject it. strUpdatedFileName
		/// changes only when the variable name had to be corrected. The checks run in order: length
		/// over 200 characters, confirm overwrite, then for .8xv files validate the variable name
		/// and confirm the corrected one. Example: if "C:\d\my tl.8xv" validates to NEWNAME, the
		/// result is "C:\d\NEWNAME.8xv".
		/// </summary>
		private void _sfd_FileOk(out int intResult, ref string strFileName, out string strUpdatedFileName)
		{

			string filePath = strFileName;
			string varName = GetVarNameFromPath(filePath); 
			string strNewVarName = varName;
			
			intResult = 1;
			strUpdatedFileName = strFileName;
			
			string lowerPath = filePath.ToLower();
			if (filePath.Length > 200)
			{
				intResult = 0;
				MessageBox.Show(strFileName+"\n\nThe above file name is too long.");

				return;
			}
			if ((File.Exists(strFileName))
				&& MessageBox.Show(strFileName+" already exists.\nDo you want to replace it?", Resource.IDS_APP_TITLE, 
				MessageBoxButtons.YesNo)!=DialogResult.Yes)
			{
				intResult = 0;
				return;
			}

			if (lowerPath.IndexOf(".8xv") >= 0) 
			{
				TIVAREXLib.IVarEx varEx;
				varEx = new TIVAREXLib.TIVarExClass();
				TIVAREXLib.TIDEVICETYPE deviceType = (TIVAREXLib.TIDEVICETYPE)TIVAREXLib.tagENU_TIDEVICETYPE.TIDEVICE_83P_BLACK_PRESLAUNCH;
				varEx.ValidateVarName(TIVAREXLib.ti_data_types.DATA_PROGRAM, deviceType, ref strNewVarName);
				if (varName != strNewVarName)
				{
					if (MessageBox.Show(this,Resource.IDS_FILENAME_CHANGED+"\n"+Resource.IDS_FILENAME_NEW+"\""+strNewVarName+"\". "+Resource.IDS_FILENAME_CONFIRM, Resource.IDS_APP_TITLE, 
						MessageBoxButtons.OKCancel)==DialogResult.Cancel)
					{
						intResult = 0;
						return;
					}
					// The corrected variable name replaces the file name only; the folder stays.
					strUpdatedFileName = Path.Combine(Path.GetDirectoryName(strFileName), strNewVarName + Path.GetExtension(strFileName));
					// The corrected name can point to another existing file, so overwriting is
					// confirmed again for that path.
					if ((File.Exists(strUpdatedFileName))
						&& MessageBox.Show(strUpdatedFileName+"\nThe file already exists, do you want to replace it?", Resource.IDS_APP_TITLE, 
						MessageBoxButtons.YesNo)==DialogResult.No)
					{
						intResult = 0;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Same checks as _sfd_FileOk, minus both overwrite prompts.
		/// </summary>
		private void _sfd_FileOkImport(out int intResult, ref string strFileName, out string strUpdatedFileName)
		{
			string filePath = strFileName;
			string varName = GetVarNameFromPath(filePath); 
			string strNewVarName = varName;
			
			intResult = 1;
			strUpdatedFileName = strFileName;
			
			string lowerPath = filePath.ToLower();
			if (filePath.Length > 200)
			{
				intResult = 0;
				MessageBox.Show(strFileName+"\n\nThe above file name is too long.");

				return;
			}
			if (lowerPath.IndexOf(".8xv") >= 0) 
			{
				TIVAREXLib.IVarEx varEx;
				varEx = new TIVAREXLib.TIVarExClass();
				TIVAREXLib.TIDEVICETYPE deviceType = (TIVAREXLib.TIDEVICETYPE)TIVAREXLib.tagENU_TIDEVICETYPE.TIDEVICE_83P_BLACK_PRESLAUNCH;
				varEx.ValidateVarName(TIVAREXLib.ti_data_types.DATA_PROGRAM, deviceType, ref strNewVarName);

				if (varName != strNewVarName)
				{
					if (MessageBox.Show(this,Resource.IDS_FILENAME_CHANGED+"\n"+Resource.IDS_FILENAME_NEW+"\""+strNewVarName+"\". "+Resource.IDS_FILENAME_CONFIRM, Resource.IDS_APP_TITLE, 
						MessageBoxButtons.OKCancel)==DialogResult.Cancel)
					{
						intResult = 0;
						return;
					}
					strUpdatedFileName = Path.Combine(Path.GetDirectoryName(strFileName), strNewVarName + Path.GetExtension(strFileName));
				}
			}
		}
		

		/// <summary>
		/// Checks the size, takes the shared transfer mutex to detect the device, releases it, and
		/// builds the variable file in a temp folder. It then takes the mutex again for the
		/// transfer, and finally removes the temp files and releases the COM objects. _busy on the
		/// main window is set for the duration so that Closing_Topic refuses to close the window.
		/// </summary>
		public void SendToDevice()
		{
			Cursor.Current=Cursors.WaitCursor;
			UInt32 nFilesize = _topic.GetSize();
			
			// This runs before _busy is set, so the early return needs no reset.
			if (nFilesize > Resource.MAX_FILESIZE_83PLUS)
			{
				MessageBox.Show(Resource.IDS_TOOBIG_TOSEND,Resource.IDS_APP_TITLE);

				return;
			}
			Cursor.Current=Cursors.WaitCursor;

			string strLastDevice = "";
			((FrmMain) this.MdiParent)._busy=true;
			// Detect connected calc
			//Creating a Mutex for TransferDataToCalc Function
			const bool initial_count = false;
			// This named mutex is shared across processes and serialises access to the connection
			// to the calculator. It is created unowned and taken by the WaitOne, with a 5-second
			// timeout, so one release frees it. It is released once the device is detected and
			// taken again for the transfer itself.
			Mutex MyMutex =new Mutex(initial_count,"TITransferMutex{F53CC0D6-7B57-4367-B3E6-90B9EF34A5FE}");
			bool check=MyMutex.WaitOne(5000,true);

			if(check==false)
			{
				MessageBox.Show(Resource.IDS_ERR_COM_BUSY);
				MyMutex.Close();
				((FrmMain) this.MdiParent)._busy=false;
				return;
			}

			TIDETECTLib.ILink detLink;
			try 
			{
				// A null link or any exception ends the send quietly after the mutex is released
				// and _busy is cleared.
				detLink = ((FrmMain) this.MdiParent).DetectCalc(out strLastDevice);
				if (detLink == null)
				{
					MyMutex.ReleaseMutex();
					MyMutex.Close();
					((FrmMain) this.MdiParent)._busy=false;
					return;
				}
			}

			catch 
			{
				MyMutex.ReleaseMutex();
				MyMutex.Close();
				((FrmMain) this.MdiParent)._busy=false;
				return;
			}

			// The reported device name must contain "83P" or "84P"; any other device is refused
			// with a message.
			if ((strLastDevice.IndexOf("83P") < 0) && (strLastDevice.IndexOf("84P") < 0))
			{
				MessageBox.Show(Resource.IDS_WRONGDEVICE_SEND, Resource.IDS_APP_TITLE);

				MyMutex.ReleaseMutex();
				MyMutex.Close();
				((FrmMain) this.MdiParent)._busy=false;
				return;
			}
			MyMutex.ReleaseMutex();
			MyMutex.Close();
			TITRANSFERLib.ILink link = null;
			TITRANSFERLib.ITIDataTransfer transferObj = null;
			string filename = null;
			string oldFolderPath = null;
			try
			{
				link = (TITRANSFERLib.ILink) detLink;

				Cursor.Current=Cursors.Default;

				// save in temp
				filename=Path.GetTempFileName();
				// GetTempFileName creates the temp file; the folder is named after it without the
				// extension. Example: "C:\Temp\tmp1A2.tmp" gives the folder "C:\Temp\tmp1A2\",
				// which is created beside the file.
				string strFolderPath = filename;
				strFolderPath=strFolderPath.Substring(0,strFolderPath.LastIndexOf("."));
				strFolderPath+="\\";
				oldFolderPath=strFolderPath;
				System.IO.Directory.CreateDirectory(strFolderPath);
			
				FileSpan.WriteTimeLineXML(_topic, filename);

				TIVAREXLib.IVarEx varEx;
				varEx = new TIVAREXLib.TIVarExClass();
				TIVAREXLib.TIDEVICETYPE deviceType = (TIVAREXLib.TIDEVICETYPE)TIVAREXLib.tagENU_TIDEVICETYPE.TIDEVICE_83P_BLACK_PRESLAUNCH;
				// The title is uppercased and then validated, and the variable file is written
				// into the temp folder as that name plus ".8xv".
				string strVarName = _topic.m_titleName.ToUpper();
				varEx.ValidateVarName(TIVAREXLib.ti_data_types.DATA_PROGRAM, deviceType, ref strVarName);
				strFolderPath+=strVarName + ".8xv";

				TIMESERVLib.SpanClass svObj = new TIMESERVLib.SpanClass();
				svObj.ConvertXMLToAppVar(filename, strFolderPath, _topic.m_titleName);

				TITRANSFERLib.IVar newVar = (TITRANSFERLib.IVar) new TIVARLib.TIVarClass();
				newVar.SetType(TITRANSFERLib.ti_data_types.DATA_PROGRAM);
				newVar.SetFile(strFolderPath);
				newVar.SetName(strVarName);
				// With MemoryMode "FLASH" the variable gets memory type 0x80. Other modes leave
				// the default.
				if (Config.global.MemoryMode.Equals("FLASH"))
					newVar.SetMemoryType(0x80);
				transferObj = new TITRANSFERLib.TIDataTransferClass();
				TITRANSFERLib.IVar[] pArExportVar = new TITRANSFERLib.IVar[1];
				pArExportVar[0] = newVar;
				// The transfer runs even if this wait times out. ReleaseMutex is called only when
				// the wait succeeded, since releasing a mutex that is not owned throws.
				MyMutex =new Mutex(initial_count,"TITransferMutex{F53CC0D6-7B57-4367-B3E6-90B9EF34A5FE}");
				check=MyMutex.WaitOne(5000,true);

				transferObj.FileToCalc(link,pArExportVar, 1);
				if (check)
					MyMutex.ReleaseMutex();
				MyMutex.Close();
			}
			catch(Exception e)
			{
				// After the error is shown, a release is attempted. Exceptions from it, such as
				// when the mutex is not owned, are swallowed.
				MessageBox.Show(e.Message, Resource.IDS_APP_TITLE);
				try
				{
					MyMutex.ReleaseMutex();
					MyMutex.Close();
				}
				catch
				{
				}
			}
			// The temp files go whether or not the transfer succeeded.
			if (filename != null)
				File.Delete(filename); // clean our temp
			if (oldFolderPath != null && Directory.Exists(oldFolderPath))
				Directory.Delete(oldFolderPath, true); // clean our temp

			if (transferObj != null)
			{
				// The COM objects are released explicitly instead of waiting for garbage
				// collection.
				System.Runtime.InteropServices.Marshal.ReleaseComObject(transferObj);
			}

			if (link != null)
			{
				System.Runtime.InteropServices.Marshal.ReleaseComObject(link);
			}


			((FrmMain) this.MdiParent)._busy=false;
		}
		#endregion
		#region Event Processing
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing (e);
		}
		/// <summary>
		/// A close during a transfer is cancelled without asking. Otherwise a modified topic asks
		/// to save: Yes saves and cancels the close if Save fails, Cancel stops the close, and No
		/// closes without saving.
		/// </summary>
		private void Closing_Topic(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (((FrmMain) this.MdiParent)._busy == true)
			{
				e.Cancel=true;
				return;
			}
			if (_isModified && _closingAll)
			{
				// Only the file name part is shown. "C:\a\WARS.tsd" gives "WARS.tsd", and a path
				// with no backslash is shown whole because LastIndexOf returns -1.
				ClosingDlg clsDlg = new ClosingDlg(_pathName.Substring(_pathName.LastIndexOf("\\")+1));
				DialogResult		result;
				result=clsDlg.ShowDialog();
				if (result==DialogResult.Yes)
				{
					if (Save()==false)
					{
						e.Cancel=true;
						_cancelClose=true;
						return;
					}
				}
				else if (result==DialogResult.Cancel)
				{
					e.Cancel=true;
					_cancelClose=true;
					return;
				}
				else if(result==DialogResult.Ignore)
				{
					// Ignore lets the close go ahead without saving and records it in _noToAll.
					_noToAll=true;
					return; 
				}
			}
			else if(_isModified)
			{
				string message=String.Format("Save changes to {0}?", _pathName.Substring(_pathName.LastIndexOf("\\")+1));
				DialogResult		result;
				result=MessageBox.Show(message, "TImeSpan",MessageBoxButtons.YesNoCancel);
				if (result==DialogResult.Yes)
				{
					if (Save()==false)
					{
						e.Cancel = true;
						_cancelClose=true;
						return;
					}
				}
				else if (result==DialogResult.Cancel)
				{
					e.Cancel=true;
					_cancelClose=true;
					return;
				}
			}
		}
		#endregion
		#region Special Commands
		public void Export()
		{
			// The dialog works on the live topic and gets this window as its back reference.
			ExportDlg dlg = new ExportDlg(_topic);
			dlg._parentForm = this;
			dlg.ShowDialog();
		}

		/// <summary>
		/// Refused at the timeline limit before the dialog opens. A change in the category count
		/// across the dialog marks the topic modified. Other edits the dialog makes do not set the
		/// flag.
		/// </summary>
		public void Merge()
		{
			if (_topic.m_categoryList.Count >= Resource.MAX_TIMELINES)
			{
				MessageBox.Show(Resource.IDS_MAXIMUM_TIMELINES);
				return;
			}
			MergeDlg dlg = new MergeDlg(_topic);
			dlg._parentForm = this;
			int count = _topic.m_categoryList.Count;
			dlg.ShowDialog();
			if (count != _topic.m_categoryList.Count)
				_isModified = true;
			UpdateActiveView();
		}
		/// <summary>
		/// Runs only when the main window's boolIfNavTransfer is set. The topic is written as XML
		/// to a temp file and converted into a variable file beside it. The user confirms a valid
		/// variable name, and the file is then sent through a transaction described in XML. Any
		/// exception ends in a single message box.
		/// </summary>
		public void SendToClass()
		{
					if (((FrmMain) this.MdiParent).boolIfNavTransfer)
					{
				
						UInt32 nFilesize = _topic.GetSize();

						if (nFilesize > Resource.MAX_FILESIZE_83PLUS)
						{
			
							MessageBox.Show(Resource.IDS_TOOBIG_TOSEND,Resource.IDS_APP_TITLE);

							return;
						}
						
						try
						{
							String tsFilename=Path.GetTempFileName();
							// Example: "C:\Temp\tmp1A2.tmp" gives the variable file
							// "C:\Temp\tmp1A2.8xv".
							String varFilename=Path.ChangeExtension(tsFilename, ".8xv");
							string strVarName;
							FileSpan.WriteTimeLineXML(_topic, tsFilename);
							TIMESERVLib.SpanClass convObj = new TIMESERVLib.SpanClass();
							convObj.ConvertXMLToAppVar(tsFilename, varFilename, _topic.m_titleName);
							AppVarName appvdialog;

							// The loop ends once the name typed is valid as typed, or the user
							// accepts the corrected form. Cancel in the confirmation reopens the
							// dialog, again prefilled from the topic title rather than the last
							// name typed. Cancel in the name dialog deletes both temp files and
							// returns.
							do
							{
								appvdialog = new AppVarName();
								strVarName=GetValidName(_topic.m_titleName);
								appvdialog.strFileName=strVarName;
								appvdialog._txtAppVarName.Text=strVarName; 

								if (appvdialog.ShowDialog(this) == DialogResult.Cancel) 
								{
									File.Delete(tsFilename);
									File.Delete(varFilename);
									return;
								}
								
								// Leaving the suggested valid name unchanged needs no further
								// check.
								if (strVarName == appvdialog.strFileName) 
									break;

								strVarName = GetValidName(appvdialog.strFileName);
								
								if (strVarName == appvdialog.strFileName) 
									break;

								if (MessageBox.Show(this,Resource.IDS_FILENAME_CHANGED+"\n"+Resource.IDS_FILENAME_NEW+"\""+strVarName+"\". "+Resource.IDS_FILENAME_CONFIRM, Resource.IDS_APP_TITLE, 
									MessageBoxButtons.OKCancel)==DialogResult.Cancel) 
								{
									continue;
								}

								break;
							}
							while (true);

							NAVTRANSFERLib.NavTrans navTransObj = new NAVTRANSFERLib.NavTransClass();
							string strReply=null;
							string FileStorageType=Config.global.MemoryMode;
							// The memory mode "FLASH" is named "Archive" in the transaction XML.
							// Other modes pass through unchanged.
							if (FileStorageType.Equals("FLASH"))
								FileStorageType="Archive";
				
							string strXML = "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>";
							strXML += "<Transaction>";
							strXML += "<Send>";
							// SecurityElement.Escape turns characters such as &, <, > and quotes
							// into XML entities, so a name or path containing them keeps the
							// attribute well formed.
							strXML += "<File DeviceStorageType=\"" + System.Security.SecurityElement.Escape(FileStorageType) + "\" DeviceFileName=\"" + System.Security.SecurityElement.Escape(strVarName) + "\" LocalFileName=\"" + System.Security.SecurityElement.Escape(varFilename) + "\"/>";
							strXML += "</Send>";
							strXML += "</Transaction>";
							navTransObj.StartTransaction(strXML, ref strReply);
							File.Delete(tsFilename);
							File.Delete(varFilename);
						}
						catch
						{
							MessageBox.Show("ERR_SEND_TO_CLASS");
						}
					}
				}

		/// <summary>
		/// Returns the name as ValidateVarName adjusts it for a program variable. An already valid
		/// name comes back unchanged, which callers test by string comparison.
		/// </summary>
		public string GetValidName(string name)
		{

			TIVAREXLib.IVarEx varEx;
			varEx = new TIVAREXLib.TIVarExClass();
			TIVAREXLib.TIDEVICETYPE deviceType = (TIVAREXLib.TIDEVICETYPE)TIVAREXLib.tagENU_TIDEVICETYPE.TIDEVICE_83P_BLACK_PRESLAUNCH;
			string tempName=name;
			varEx.ValidateVarName(TIVAREXLib.ti_data_types.DATA_PROGRAM, deviceType, ref tempName);

			return tempName;
		}
		
		public void ShowFileSizeDlg()
		{
			FileSizeDlg dlg = new FileSizeDlg();
			dlg._FileSize = _topic.GetSize();
			// Flags the dialog when the topic is over the same size limit that Save and both send
			// commands enforce.
			if (dlg._FileSize > Resource.MAX_FILESIZE_83PLUS)
				dlg._bTooBig = true;
			dlg.ShowDialog();
		}
		
		private void _eventView_Click(object sender, System.EventArgs e)
		{

		}

		private void Size_Changed(object sender, System.EventArgs e)
		{
			// The table list follows the outer form size with fixed margins. Example: a form of
			// 640 by 428 gives a list of 614 by 358.
			_tableView._tableList.Size = new System.Drawing.Size(this.Size.Width - 26, this.Size.Height - 70);
		}
		#endregion
		#region Spellchecking
		/// <summary>
		/// Checks each event's description and then its name, timeline by timeline. The correction
		/// dialog opens only when the status has one of the listed result bits. Before each later
		/// timeline, once a dialog has been shown, the user is asked whether to continue. Declining
		/// ends the run and keeps the corrections made so far, but suppresses the done message.
		/// </summary>
		public void SpellCheckTopic()
		{
			int             lRetVal = 0;
			string strSpellList = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles) + "\\Spellex\\Spelling\\";
			SPELLEXWRAPPERLib.Spellex chkWrapper = new SPELLEXWRAPPERLib.SpellexClass();
			chkWrapper.Initialize(this.Handle.ToInt32());
			chkWrapper.SetKey(SPELLEX_LICENSE_KEY);
			if (chkWrapper.GetMainLexPath().Equals(strSpellList) == false)
			{
				chkWrapper.SetMainLexPath(strSpellList);
				chkWrapper.SetMainLexFiles("accent.tlx,ssceam.tlx,ssceam2.clx,sscebr.tlx,sscebr2.clx");
				chkWrapper.SetUserLexPath(strSpellList);
				chkWrapper.SetUserLexFiles("userdic.tlx,accent.tlx,ssceam.tlx,ssceam2.clx,sscebr.tlx,sscebr2.clx");
				chkWrapper.SetHelpFile(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles) + "\\Spellex\\Help\\SpellCheckHelp.hlp");
			}

			// A deep copy is taken so that cancelling in the spell dialog (SSCE_CANCEL_ERR) throws
			// away every correction made so far in this run, not just the current one.
			Topic oldTopic = _topic.Copy();

			bool cancelChecking = false;
			bool moreSpellChecks = false;
			bool noError = true;
			bool modifiedData = false;

			chkWrapper.OpenSession();
			for (int i=0; i<_topic.m_categoryList.Count; i++)
			{
				if (cancelChecking)
					break;

				// Set after any correction dialog, so the ask-before-next-timeline prompt appears
				// only after a timeline that actually had findings.
				if (moreSpellChecks)
				{
					if (MessageBox.Show(Resource.IDS_NEXTTIMELINE, Resource.IDS_SPELLCHECKTITLE, 
						                 MessageBoxButtons.YesNo) == DialogResult.No)
					{
						noError = false;
						break;
					}
					else
						moreSpellChecks = false;
				}

				CCategory cat = (CCategory) _topic.m_categoryList[i];
				// The event count is read once per category; the loop never adds or removes
				// events.
				for (int j = 0, count = cat.m_eventList.Count; j < count; j++)
				{
					if (cancelChecking)
						break;

					CTIEvent e = (CTIEvent) cat.m_eventList[j];

					string chars = e.m_eventDescription;

					int index = 0;
					string spellBuffer = null;
					string replaceBuffer = null;
					// The status is a bit set, and each listed result is tested on its own, so any
					// one of them opens the dialog.
					int lStatus = chkWrapper.CheckString(chars, ref index, ref spellBuffer,
						                                  ref replaceBuffer);
					if ((lStatus & Resource.SSCE_MISSPELLED_WORD_RSLT) == Resource.SSCE_MISSPELLED_WORD_RSLT ||
						(lStatus & Resource.SSCE_AUTO_CHANGE_WORD_RSLT) == Resource.SSCE_AUTO_CHANGE_WORD_RSLT ||
						(lStatus & Resource.SSCE_CONDITIONALLY_CHANGE_WORD_RSLT) == Resource.SSCE_CONDITIONALLY_CHANGE_WORD_RSLT ||
						(lStatus & Resource.SSCE_DOUBLED_WORD_RSLT) == Resource.SSCE_DOUBLED_WORD_RSLT ||
						(lStatus & Resource.SSCE_MIXED_DIGITS_WORD_RSLT) == Resource.SSCE_MIXED_DIGITS_WORD_RSLT ||
						(lStatus & Resource.SSCE_MIXED_CASE_WORD_RSLT) == Resource.SSCE_MIXED_CASE_WORD_RSLT ||
						(lStatus & Resource.SSCE_UNCAPPED_WORD_RSLT) == Resource.SSCE_UNCAPPED_WORD_RSLT)
					{
						// The dialog edits chars in place within a buffer of its length plus 500
						// characters. A result of 0 or more means the text was accepted, and only
						// a changed text is written back and marks the topic modified.
						lRetVal = chkWrapper.CheckBlockDlg(this.Handle.ToInt32(),
							ref chars, chars.Length, chars.Length + 500,
							(short) 1);
						moreSpellChecks = true;
						if (lRetVal >= 0)
						{
							if (e.m_eventDescription.Equals(chars) == false)
							{
								e.m_eventDescription = chars;
								modifiedData = true;
							}
						}
						else if (lRetVal == Resource.SSCE_CANCEL_ERR)
						{
							cancelChecking = true;
						}
					}
					if (cancelChecking)
						break;

					chars = e.m_eventName;
					index = 0;
					lStatus = chkWrapper.CheckString(chars, ref index, ref spellBuffer,
						                                    ref replaceBuffer);
					if ((lStatus & Resource.SSCE_MISSPELLED_WORD_RSLT) == Resource.SSCE_MISSPELLED_WORD_RSLT ||
						(lStatus & Resource.SSCE_AUTO_CHANGE_WORD_RSLT) == Resource.SSCE_AUTO_CHANGE_WORD_RSLT ||
						(lStatus & Resource.SSCE_CONDITIONALLY_CHANGE_WORD_RSLT) == Resource.SSCE_CONDITIONALLY_CHANGE_WORD_RSLT ||
						(lStatus & Resource.SSCE_DOUBLED_WORD_RSLT) == Resource.SSCE_DOUBLED_WORD_RSLT ||
						(lStatus & Resource.SSCE_MIXED_DIGITS_WORD_RSLT) == Resource.SSCE_MIXED_DIGITS_WORD_RSLT ||
						(lStatus & Resource.SSCE_MIXED_CASE_WORD_RSLT) == Resource.SSCE_MIXED_CASE_WORD_RSLT ||
						(lStatus & Resource.SSCE_UNCAPPED_WORD_RSLT) == Resource.SSCE_UNCAPPED_WORD_RSLT)
					{
						lRetVal = chkWrapper.CheckBlockDlg(this.Handle.ToInt32(),
							ref chars, chars.Length, chars.Length + 500,
							(short) 1);
						moreSpellChecks = true;
						if (lRetVal >= 0)
						{
							if (e.m_eventName.Equals(chars) == false)
							{
								modifiedData = true;
								e.m_eventName = chars;
							}
						}
						else if (lRetVal == Resource.SSCE_CANCEL_ERR)
						{
							cancelChecking = true;
						}
					}
					if (cancelChecking)
						break;
				}
			}

			// On cancel the whole saved topic replaces _topic. The view is not refreshed and
			// _isModified is left as it was.
			if (cancelChecking)
			{
				_topic = oldTopic;
			}
			if (cancelChecking == false)
			{
				if (modifiedData)
				{
					this.UpdateActiveView();
					_isModified = true;
				}
				if (noError)
				{
					MessageBox.Show(Resource.IDS_DONE_SPELLCHECKING, Resource.IDS_APP_TITLE);
				}
			}
		}
		/// <summary>
		/// Same pattern as SpellCheckTopic, but for the current category only, with no prompt
		/// between timelines. noError is never cleared here, so the done message appears whenever
		/// checking is not cancelled.
		/// </summary>
		public void SpellCheckTimeline()
		{
			int             lRetVal = 0;
			string strSpellList = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles) + "\\Spellex\\Spelling\\";
			SPELLEXWRAPPERLib.Spellex chkWrapper = new SPELLEXWRAPPERLib.SpellexClass();
			chkWrapper.Initialize(this.Handle.ToInt32());
			chkWrapper.SetKey(SPELLEX_LICENSE_KEY);
			if (chkWrapper.GetMainLexPath().Equals(strSpellList) == false)
			{
				chkWrapper.SetMainLexPath(strSpellList);
				chkWrapper.SetMainLexFiles("accent.tlx,ssceam.tlx,ssceam2.clx,sscebr.tlx,sscebr2.clx");
				chkWrapper.SetUserLexPath(strSpellList);
				chkWrapper.SetUserLexFiles("userdic.tlx,accent.tlx,ssceam.tlx,ssceam2.clx,sscebr.tlx,sscebr2.clx");
				chkWrapper.SetHelpFile(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles) + "\\Spellex\\Help\\SpellCheckHelp.hlp");
			}

			// The category is copied before checking so that a cancel can put the saved copy back
			// through CurCategory.
			CCategory oldCat = CurCategory.Copy();

			bool cancelChecking = false;
			bool noError = true;
			bool modifiedData = false;

			chkWrapper.OpenSession();
			CCategory	cat = this.CurCategory;
			for (int j = 0, count = cat.m_eventList.Count; j < count; j++)
			{
				if (cancelChecking)
					break;

				CTIEvent e = (CTIEvent) cat.m_eventList[j];

				string chars = e.m_eventDescription;

				int index = 0;
				string spellBuffer = null;
				string replaceBuffer = null;
				int lStatus = chkWrapper.CheckString(chars, ref index, ref spellBuffer,
					ref replaceBuffer);
				if ((lStatus & Resource.SSCE_MISSPELLED_WORD_RSLT) == Resource.SSCE_MISSPELLED_WORD_RSLT ||
					(lStatus & Resource.SSCE_AUTO_CHANGE_WORD_RSLT) == Resource.SSCE_AUTO_CHANGE_WORD_RSLT ||
					(lStatus & Resource.SSCE_CONDITIONALLY_CHANGE_WORD_RSLT) == Resource.SSCE_CONDITIONALLY_CHANGE_WORD_RSLT ||
					(lStatus & Resource.SSCE_DOUBLED_WORD_RSLT) == Resource.SSCE_DOUBLED_WORD_RSLT ||
					(lStatus & Resource.SSCE_MIXED_DIGITS_WORD_RSLT) == Resource.SSCE_MIXED_DIGITS_WORD_RSLT ||
					(lStatus & Resource.SSCE_MIXED_CASE_WORD_RSLT) == Resource.SSCE_MIXED_CASE_WORD_RSLT ||
					(lStatus & Resource.SSCE_UNCAPPED_WORD_RSLT) == Resource.SSCE_UNCAPPED_WORD_RSLT)
				{
					lRetVal = chkWrapper.CheckBlockDlg(this.Handle.ToInt32(),
						ref chars, chars.Length, chars.Length + 500,
						(short) 1);
					if (lRetVal >= 0)
					{
						if (e.m_eventDescription.Equals(chars) == false)
						{
							e.m_eventDescription = chars;
							modifiedData = true;
						}
					}
					else if (lRetVal == Resource.SSCE_CANCEL_ERR)
					{
						cancelChecking = true;
					}
				}
				if (cancelChecking)
					break;

				chars = e.m_eventName;
				index = 0;
				lStatus = chkWrapper.CheckString(chars, ref index, ref spellBuffer,
					ref replaceBuffer);
				if ((lStatus & Resource.SSCE_MISSPELLED_WORD_RSLT) == Resource.SSCE_MISSPELLED_WORD_RSLT ||
					(lStatus & Resource.SSCE_AUTO_CHANGE_WORD_RSLT) == Resource.SSCE_AUTO_CHANGE_WORD_RSLT ||
					(lStatus & Resource.SSCE_CONDITIONALLY_CHANGE_WORD_RSLT) == Resource.SSCE_CONDITIONALLY_CHANGE_WORD_RSLT ||
					(lStatus & Resource.SSCE_DOUBLED_WORD_RSLT) == Resource.SSCE_DOUBLED_WORD_RSLT ||
					(lStatus & Resource.SSCE_MIXED_DIGITS_WORD_RSLT) == Resource.SSCE_MIXED_DIGITS_WORD_RSLT ||
					(lStatus & Resource.SSCE_MIXED_CASE_WORD_RSLT) == Resource.SSCE_MIXED_CASE_WORD_RSLT ||
					(lStatus & Resource.SSCE_UNCAPPED_WORD_RSLT) == Resource.SSCE_UNCAPPED_WORD_RSLT)
				{
					lRetVal = chkWrapper.CheckBlockDlg(this.Handle.ToInt32(),
						ref chars, chars.Length, chars.Length + 500,
						(short) 1);
					if (lRetVal >= 0)
					{
						if (e.m_eventName.Equals(chars) == false)
						{
							modifiedData = true;
							e.m_eventName = chars;
						}
					}
					else if (lRetVal == Resource.SSCE_CANCEL_ERR)
					{
						cancelChecking = true;
					}
				}
				if (cancelChecking)
					break;
			}

			if (cancelChecking)
			{
				this.CurCategory = oldCat;
			}
			if (cancelChecking == false)
			{
				if (modifiedData)
				{
					this.UpdateActiveView();
					_isModified = true;
				}
				if (noError)
					MessageBox.Show(Resource.IDS_DONE_SPELLCHECKING, Resource.IDS_APP_TITLE);
			}
		}
		/// <summary>
		/// Checks the description and then the name of the selected event only. The name is checked
		/// only if the description step was not cancelled.
		/// </summary>
		public void SpellCheckEvent()
		{
			int             lRetVal = 0;
			string strSpellList = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles) + "\\Spellex\\Spelling\\";
			SPELLEXWRAPPERLib.Spellex chkWrapper = new SPELLEXWRAPPERLib.SpellexClass();
			chkWrapper.Initialize(this.Handle.ToInt32());
			chkWrapper.SetKey(SPELLEX_LICENSE_KEY);
			if (chkWrapper.GetMainLexPath().Equals(strSpellList) == false)
			{
				chkWrapper.SetMainLexPath(strSpellList);
				chkWrapper.SetMainLexFiles("accent.tlx,ssceam.tlx,ssceam2.clx,sscebr.tlx,sscebr2.clx");
				chkWrapper.SetUserLexPath(strSpellList);
				chkWrapper.SetUserLexFiles("userdic.tlx,accent.tlx,ssceam.tlx,ssceam2.clx,sscebr.tlx,sscebr2.clx");
				chkWrapper.SetHelpFile(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles) + "\\Spellex\\Help\\SpellCheckHelp.hlp");
			}

			// The event is copied before checking so that a cancel can put the saved copy back
			// through CurEvent.
			CTIEvent oldEvent = CurEvent.Copy();

			bool cancelChecking = false;
			bool noError = true;
			bool modifiedData = false;

			chkWrapper.OpenSession();
			CTIEvent	e = this.CurEvent;
			string chars = e.m_eventDescription;

			int index = 0;
			string spellBuffer = null;
			string replaceBuffer = null;
			int lStatus = chkWrapper.CheckString(chars, ref index, ref spellBuffer,
				ref replaceBuffer);
			if ((lStatus & Resource.SSCE_MISSPELLED_WORD_RSLT) == Resource.SSCE_MISSPELLED_WORD_RSLT ||
				(lStatus & Resource.SSCE_AUTO_CHANGE_WORD_RSLT) == Resource.SSCE_AUTO_CHANGE_WORD_RSLT ||
				(lStatus & Resource.SSCE_CONDITIONALLY_CHANGE_WORD_RSLT) == Resource.SSCE_CONDITIONALLY_CHANGE_WORD_RSLT ||
				(lStatus & Resource.SSCE_DOUBLED_WORD_RSLT) == Resource.SSCE_DOUBLED_WORD_RSLT ||
				(lStatus & Resource.SSCE_MIXED_DIGITS_WORD_RSLT) == Resource.SSCE_MIXED_DIGITS_WORD_RSLT ||
				(lStatus & Resource.SSCE_MIXED_CASE_WORD_RSLT) == Resource.SSCE_MIXED_CASE_WORD_RSLT ||
				(lStatus & Resource.SSCE_UNCAPPED_WORD_RSLT) == Resource.SSCE_UNCAPPED_WORD_RSLT)
			{
				lRetVal = chkWrapper.CheckBlockDlg(this.Handle.ToInt32(),
					ref chars, chars.Length, chars.Length + 500,
					(short) 1);
				if (lRetVal >= 0)
				{
					if (e.m_eventDescription.Equals(chars) == false)
					{
						e.m_eventDescription = chars;
						modifiedData = true;
					}

				}
				else if (lRetVal == Resource.SSCE_CANCEL_ERR)
				{
					cancelChecking = true;
				}
			}
			if (cancelChecking == false)
			{
				chars = e.m_eventName;
				index = 0;
				lStatus = chkWrapper.CheckString(chars, ref index, ref spellBuffer,
					ref replaceBuffer);
				if ((lStatus & Resource.SSCE_MISSPELLED_WORD_RSLT) == Resource.SSCE_MISSPELLED_WORD_RSLT ||
					(lStatus & Resource.SSCE_AUTO_CHANGE_WORD_RSLT) == Resource.SSCE_AUTO_CHANGE_WORD_RSLT ||
					(lStatus & Resource.SSCE_CONDITIONALLY_CHANGE_WORD_RSLT) == Resource.SSCE_CONDITIONALLY_CHANGE_WORD_RSLT ||
					(lStatus & Resource.SSCE_DOUBLED_WORD_RSLT) == Resource.SSCE_DOUBLED_WORD_RSLT ||
					(lStatus & Resource.SSCE_MIXED_DIGITS_WORD_RSLT) == Resource.SSCE_MIXED_DIGITS_WORD_RSLT ||
					(lStatus & Resource.SSCE_MIXED_CASE_WORD_RSLT) == Resource.SSCE_MIXED_CASE_WORD_RSLT ||
					(lStatus & Resource.SSCE_UNCAPPED_WORD_RSLT) == Resource.SSCE_UNCAPPED_WORD_RSLT)
				{
					lRetVal = chkWrapper.CheckBlockDlg(this.Handle.ToInt32(),
						ref chars, chars.Length, chars.Length + 500,
						(short) 1);
					if (lRetVal >= 0)
					{
						if (e.m_eventName.Equals(chars) == false)
						{
							modifiedData = true;
							e.m_eventName = chars;
						}
					}
					else if (lRetVal == Resource.SSCE_CANCEL_ERR)
					{
						cancelChecking = true;
					}
				}
			}

			if (cancelChecking)
			{
				// The copied event replaces the live one in the list, so references taken before
				// checking no longer refer to the event being shown.
				this.CurEvent = oldEvent;
			}
			if (cancelChecking == false)
			{
				if (modifiedData)
				{
					this.UpdateActiveView();
					_isModified = true;
				}
				if (noError)
					MessageBox.Show(Resource.IDS_DONE_SPELLCHECKING, Resource.IDS_APP_TITLE);
			}
		}
		#endregion
		#region file locking
		/// <summary>
		/// Opening fails, for example on a missing or already write-locked file, without any
		/// message. In that case no new lock is taken and _fsLock keeps its previous stream.
		/// </summary>
		public void LockFile(string fileName)
		{
			try
			{
				//Lock the file
				_fsLock = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
			}
			catch{}
		}
		public void UnLockFile()
		{
			// The field is not set to null after closing, so a later call checks the closed stream
			// again.
			if (_fsLock != null &&  _fsLock.CanWrite == false)
			{
				_fsLock.Close();
			}
		}
		#endregion

	}
}
