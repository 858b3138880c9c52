/*
 * Runs the main MDI window of a timeline-topic editor and makes the program single-instance. Main
 * uses named mutexes to decide which process is primary. A later launch writes its arguments into
 * a named shared memory mapping and broadcasts a registered message. The primary's WndProc reads
 * that mapping and feeds the arguments through the same ProcessParameters path that onLoad uses
 * for the command line. The constructor loads settings from the registry, starts a file watcher
 * and binds the action list to menus and toolbar buttons. OnIdle then keeps the Window list and
 * the recent-file entries in the File menu in step. Most action handlers forward to the active
 * ChildWindow, and device transfers share one cross-process mutex.
 */
namespace TImeSpan
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Text;
	using TI.Utils;
	using System.Threading;
	using System.Runtime.InteropServices;
	using Microsoft.Win32;
	using System.IO;
	using System.Diagnostics;
	
	public partial class FrmMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Set by the constructor and read once in onLoad, where ProcessParameters opens the files
		/// it names.
		/// </summary>
		public static string[] CommandLineArgs = null;
		/// <summary>
		/// Cache for TempDirectoryPath; it stays null until one registry lookup succeeds, so the
		/// "c:\\" fallback is never cached and is retried on the next read.
		/// </summary>
		private static string _tempDir = null;
		/// <summary>
		/// Named mutex held by Main while it decides whether this process is primary, so two
		/// processes starting at once cannot both write the shared argument mapping.
		/// </summary>
		public static Mutex sendParametersMutex = null;

		private MyMenuItem menuItem1;
		private MyMenuItem menuItem2;

		/// <summary>
		/// Registered window message id; every process registers the same string, so every instance
		/// gets the same number and the primary recognises the broadcast in WndProc.
		/// </summary>
		public static uint TImeSpanLoadFileMessage;
		/// <summary>
		/// The standard Windows close message value, handled in WndProc so that closing the frame
		/// goes through CloseAllOfIt.
		/// </summary>
		private const int WM_CLOSE=0x10;

		/// <summary>
		/// Last bounds seen while the window was in Normal state; FrmMain_Closing saves this rather
		/// than Bounds, so closing while maximized or minimized still stores a usable restore size.
		/// </summary>
		private Rectangle _windowRect;
		/// <summary>
		/// Public flag that, together with an active child, enables the Send To Class action in its
		/// Update handler.
		/// </summary>
		public bool boolIfNavTransfer=false;
		/// <summary>
		/// Set by RefreshWindowList and RefreshMRU whenever they add or remove menu items, and
		/// cleared at the start of each OnIdle pass; when true, OnIdle redraws the owner-drawn
		/// menu.
		/// </summary>
		private bool _menuChanged;
		/// <summary>
		/// Re-entrancy guard between Update_CategoryList and CategoryItem_Changed: setting
		/// SelectedIndex in code raises SelectedIndexChanged, and redrawing a child can rebuild the
		/// list, so each side raises the flag while it works.
		/// </summary>
		private bool block_categoryChange;
		/// <summary>
		/// An empty string means "follow Config.global.DataPath"; any other value overrides it.
		/// </summary>
		public string _tempDataPath="";
		/// <summary>
		/// Returns the override when one is set and otherwise the current global data path, so a
		/// later change to Config.global.DataPath is still seen while no override exists.
		/// </summary>
		public string TempDataPath 
		{
			get
			{
				if (_tempDataPath == "")
					return Config.global.DataPath;
				return _tempDataPath;
			}
			set
			{
				_tempDataPath = value;
			}
		}

		private CTIEvent _copiedEvent;
		/// <summary>
		/// Clipboard for one event; both accessors go through Copy, so a pasted event never shares
		/// an object with the event that was copied, and pasting twice gives two independent
		/// events. The setter calls Copy on the value, so it needs a non-null argument.
		/// </summary>
		public CTIEvent CopiedEvent 
		{
			get
			{
				if (_copiedEvent == null)
					return null;
				return _copiedEvent.Copy();
			}
			set
			{
				_copiedEvent = value.Copy();
			}
		}

		private CCategory _copiedCategory;
		/// <summary>
		/// Timeline clipboard with the same copy-in and copy-out rule as CopiedEvent; the Paste
		/// Timeline action is enabled only while this is non-null.
		/// </summary>
		public CCategory CopiedCategory 
		{
			get
			{
				if (_copiedCategory == null)
					return null;
				return _copiedCategory.Copy();
			}
			set
			{
				_copiedCategory = value.Copy();
			}
		}

		/// <summary>
		/// Builds the temporary folder from a chain of registry keys under HKLM\Software, reading
		/// the default value of the last key. For example, a value "D:\Data" gives
		/// "D:\Data\Temp\TImeSpan\", and the folder is created if it is missing. If any key in the
		/// chain is absent, it returns "c:\\" without caching.
		/// </summary>
		public static string TempDirectoryPath
		{
			get
			{
				if(_tempDir != null)
					return _tempDir;
				RegistryKey localMachine = Registry.LocalMachine;
				RegistryKey software = localMachine.OpenSubKey("Software");
				if(software == null)
					return "c:\\";
				RegistryKey vendor = software.OpenSubKey("CalteZa");
				if(vendor == null)
					return "c:\\";
				RegistryKey connect = vendor.OpenSubKey("TI Connect");
				if(connect == null)
					return "c:\\";
				RegistryKey defaultDirectory = connect.OpenSubKey("Default Directory");
				if(defaultDirectory == null)
					return "c:\\";
				RegistryKey userDataPath = defaultDirectory.OpenSubKey("UserDatapath");
				if(userDataPath == null)
					return "c:\\";
				// Appends the fixed subfolder and caches the result, so the registry is walked
				// once per process after a success.
				_tempDir = userDataPath.GetValue("").ToString() + "\\Temp\\TImeSpan\\";
				if(!Directory.Exists(_tempDir))
				{
					Directory.CreateDirectory(_tempDir);
				}
				return _tempDir;
			}
		}
		
		/// <summary>
		/// True only when the program started with no arguments; FrmMain_Activated consumes it once
		/// to show the startup dialog.
		/// </summary>
		bool _bShowStartup;

		/// <summary>
		/// Set for the whole app-send transfer; while true, CloseAllOfIt refuses to close, so the
		/// frame cannot shut down mid-transfer.
		/// </summary>
		public bool _busy;
		
		private _frmSplashScreenDlg splashScreen;

		private StatusBar _statusBar;
		private ToolBarButton _tbbNew;
		private ToolBarButton _tbbOpen;
		private ToolBarButton _tbbSave;
		private ToolBarButton _tbbPrint;
		private ToolBarButton _tbbSeperator;
		private ToolBarButton _tbbSpellChecker;
		private ToolBarButton _tbbCharMap;
		private ToolBarButton _tbbSeperator1;
		private ToolBarButton _tbbDeviceExplorer;
		private ToolBarButton _tbbSendToDevice;
		private ToolBarButton _tbbSeperator2;
		private ToolBarButton _tbbDelete;
		private ToolBarButton _tbbCopyEvent;
		private ToolBarButton _tbbPasteEvent;
		private ToolBarButton _tbbCopyTimeLine;
		private ToolBarButton _tbbPasteTimeLine;
		private ToolBarButton _tbbProperties;
		/// <summary>
		/// Each Action's Execute and Update handlers are shared by every menu item and toolbar
		/// button bound to it through SetAction, so enabling or checking the action changes all of
		/// them together.
		/// </summary>
		private ActionList _actions;
		private TI.Utils.Action _acNew;
		private TI.Utils.Action _acOpen;
		private MainMenu mainMenu;
		private MyMenuItem _mnuFile;
		private MyMenuItem _mnuNew;
		private MyMenuItem _mnuEdit;
		
		
		private MyMenuItem _mnuOpen;
		private TI.Utils.Action _acClose;
		private TI.Utils.Action _acSave;
		private MyMenuItem _mnuClose;
		private MyMenuItem _mnuSave;
		private ImageList _toolbarImages;
		private ImageList _menuImages;
		private TI.Utils.Action _acSaveAllFiles;
		private TI.Utils.Action _acSelectDevice;
		private TI.Utils.Action _acSaveAs;
		private TI.Utils.Action _acImport;
		private TI.Utils.Action _acPrint;
		private MyMenuItem _mnuSaveAs;
		private MyMenuItem _mnuImport;
		private MyMenuItem _mnuPrint;
		private MyMenuItem _mnuSep1;
		private TI.Utils.Action _acPrintPreview;
		private TI.Utils.Action _acProperties;
		private MyMenuItem _mnuPrintPreview;
		private MyMenuItem _mnuProperties;
		private TI.Utils.Action _acExit;
		private MyMenuItem _mnuSep2;
		private MyMenuItem _mnuSep3;
		private MyMenuItem _mnuSep4;
		private MyMenuItem _mnuExit;
		private MyMenuItem _mnuEditCopy;
		private MyMenuItem _mnuEditPaste;
		private MyMenuItem _mnuEditDelete;
		private MyMenuItem _mnuEditNew;
		private TI.Utils.Action _acNewTimeline;
		private MyMenuItem _mnuNewTimeline;
		private MyMenuItem _mnuNewEvent;
		private TI.Utils.Action _acNewEvent;
		private TI.Utils.Action _acCopyEvent;
		private TI.Utils.Action _acCopyTimeline;
		private MyMenuItem _mnuCopyEvent;
		private MyMenuItem _mnuCopyTimeline;
		private MyMenuItem _mnuPasteEvent;
		private MyMenuItem _mnuPasteTimeline;
		private MyMenuItem _mnuDeleteEvent;
		private MyMenuItem _mnuDeleteTimeline;
		private TI.Utils.Action _acDeleteEvent;
		private TI.Utils.Action _acDeleteTimeline;
		private TI.Utils.Action _acPasteEvent;
		private TI.Utils.Action _acPasteTimeline;
		private TI.Utils.Action _acDateFormat;
		private MyMenuItem _mnuSep5;
		private MyMenuItem _mnuDateFormat;
		private MyMenuItem _mnuView;
		private MyMenuItem _mnuTools;
		private MyMenuItem _mnuActions;
		private MyMenuItem _mnuWindow;
		private MyMenuItem _mnuHelp;
		private MyMenuItem _mnuDeviceFileSize;
		private MyMenuItem _mnu83PlusFileSize;
		private TI.Utils.Action _acView83PlusFileSize;
		private TI.Utils.Action _acPrintSetup;
		private MyMenuItem _mnuPrintSetup;
		private TI.Utils.Action _acViewToolbar;
		private TI.Utils.Action _acViewStatusBar;
		private MyMenuItem _mnuViewToolbar;
		private MyMenuItem _mnuViewStatusBar;
		private MyMenuItem _mnuSep6;
		private ToolBar _toolbar;
		private MyMenuItem _mnuDeviceExplorer;
		private MyMenuItem _mnuNewTIDocument;
		private MyMenuItem _mnuCharMap;
		private MyMenuItem _mnuSpellCheck;
		private MyMenuItem _mnuSep7;
		private MyMenuItem _mnuOptions;
		private TI.Utils.Action _acDeviceExplorer;
		private TI.Utils.Action _acNewTIDocument;
		private TI.Utils.Action _acCharMap;
		private TI.Utils.Action _acSpellCheck;
		private TI.Utils.Action _acOptions;
		private TI.Utils.Action _acSendTopic;
		private MyMenuItem _mnuSendTopic;
		private TI.Utils.Action _acExportTimeline;
		private TI.Utils.Action _acMerge;
		private TI.Utils.Action _acSendTimespanApp;
		private MyMenuItem _mnuExport;
		private MyMenuItem _mnuMerge;
		private MyMenuItem _mnuSendTimespanApp;
		private MyMenuItem _mnuSep8;
		private MyMenuItem _mnuSep9;
		private TI.Utils.Action _acCascade;
		private TI.Utils.Action _acTile;
		private TI.Utils.Action _acArrangeIcons;
		private MyMenuItem _mnuCascade;
		private MyMenuItem _mnuTile;
		private MyMenuItem _mnuCloseAll;
		private TI.Utils.Action _acCloseAll;
		private MyMenuItem _mnuSep11;
		private TI.Utils.Action _acHelpContents;
		private TI.Utils.Action _acSendToClass;
		private TI.Utils.Action _acAbout;
		private MyMenuItem _mnuHelpContents;
		private MyMenuItem _mnuAbout;
		/// <summary>
		/// Drop-down list of the active child's category names plus a trailing "&lt;All...&gt;"
		/// entry; item index i matches category index i because Update_CategoryList adds them in
		/// list order.
		/// </summary>
		private System.Windows.Forms.ComboBox _cmbCategoryList;
		private MyMenuItem _mnuSep1g;
		private MyMenuItem _mnuSep1h;
		private MyMenuItem _mnuSaveAllFiles;
		private IContainer components;


		/// <summary>
		/// Order matters: InitializeComponent creates the controls that the later steps use, the
		/// settings file must be loaded before the watcher reads DataPath, and the icon strips must
		/// be loaded before the action list is assigned.
		/// </summary>
		public FrmMain(string[] args)
		{
			InitializeComponent();

			// Check for previous data directory in registry
			try
			{
				// Every step in this chain assumes the previous key exists; a missing key throws
				// here and lands in the catch, leaving Config.global at whatever it already held.
				RegistryKey localMachine = Registry.LocalMachine;
				RegistryKey software = localMachine.OpenSubKey("Software");
				RegistryKey vendor = software.OpenSubKey("CalteZa");
				RegistryKey connect = vendor.OpenSubKey("TI Connect");
				RegistryKey defaultDirectory = connect.OpenSubKey("Default Directory");
				RegistryKey userDataPath = defaultDirectory.OpenSubKey("UserDatapath");
				// The settings file is looked up by Config.IniFileName inside the registry-named
				// user data folder, and the new object replaces Config.global for the whole
				// program.
				Config cfg = new Config(userDataPath.GetValue("").ToString()+"\\"+Config.IniFileName);
				Config.global = cfg;
			}
			catch(Exception e)
			{
				// Go with the default data directory
				e.StackTrace.ToString();
			}

			// The watcher raises change events for .8xv files anywhere under the data path the
			// settings above name, including subfolders.
			ChildWindow._fsw = new FileSystemWatcher(Config.global.DataPath);
			
			ChildWindow._fsw.IncludeSubdirectories = true; 
			ChildWindow._fsw.Filter = "*.8xv";
			ChildWindow._fsw.Changed += new FileSystemEventHandler(ChildWindow.OnChanged);
			ChildWindow._fsw.Created += new FileSystemEventHandler(ChildWindow.OnChanged);
            // Events are switched on only after the filter and both handlers are attached, so no
            // change is raised before ChildWindow.OnChanged is wired.
            ChildWindow._fsw.EnableRaisingEvents = true;

			// Fills both image lists from embedded bitmap strips; the image order here is what
			// every StdImageIndex, TBImageIndex and ReDrawMenu index refers to.
			LoadIconImages();

			_statusBar.ShowPanels = false;
			_statusBar.SizingGrip = false;

			// Menu images are 16x16 and toolbar images 24x24, as set in InitializeComponent.
			_actions.StdImageList = _menuImages;
			_actions.TBImageList = _toolbarImages;
			_actions.ShowTextOnToolBar = false;
			WindowList.AddWindowList(mainMenu,7,"Wi&ndow");
			_actions.AssignTo(this,mainMenu);
			// Application.Idle fires each time the message queue empties, so OnIdle runs very
			// often and its menu work is written to change nothing when nothing differs.
			Application.Idle += new EventHandler(OnIdle);

			// With no arguments, the startup dialog is shown on first activation instead of
			// opening files.
			CommandLineArgs = args;
			if (args.Length == 0)
				_bShowStartup = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FrmMain));
			this._statusBar = new System.Windows.Forms.StatusBar();
			this._toolbar = new System.Windows.Forms.ToolBar();
			this._tbbNew = new System.Windows.Forms.ToolBarButton();
			this._tbbOpen = new System.Windows.Forms.ToolBarButton();
			this._tbbSave = new System.Windows.Forms.ToolBarButton();
			this._tbbPrint = new System.Windows.Forms.ToolBarButton();
			this._tbbSeperator = new System.Windows.Forms.ToolBarButton();
			this._tbbSpellChecker = new System.Windows.Forms.ToolBarButton();
			this._tbbCharMap = new System.Windows.Forms.ToolBarButton();
			this._tbbSeperator1 = new System.Windows.Forms.ToolBarButton();
			this._tbbDeviceExplorer = new System.Windows.Forms.ToolBarButton();
			this._tbbSendToDevice = new System.Windows.Forms.ToolBarButton();
			this._tbbSeperator2 = new System.Windows.Forms.ToolBarButton();
			this._tbbDelete = new System.Windows.Forms.ToolBarButton();
			this._tbbCopyEvent = new System.Windows.Forms.ToolBarButton();
			this._tbbPasteEvent = new System.Windows.Forms.ToolBarButton();
			this._tbbCopyTimeLine = new System.Windows.Forms.ToolBarButton();
			this._tbbPasteTimeLine = new System.Windows.Forms.ToolBarButton();
			this._tbbProperties = new System.Windows.Forms.ToolBarButton();
			this._toolbarImages = new System.Windows.Forms.ImageList(this.components);
			this._actions = new TI.Utils.ActionList(this.components);
			this._acNew = new TI.Utils.Action(this.components);
			this._acOpen = new TI.Utils.Action(this.components);
			this._acSave = new TI.Utils.Action(this.components);
			this._acPrint = new TI.Utils.Action(this.components);
			this._acSpellCheck = new TI.Utils.Action(this.components);
			this._acCharMap = new TI.Utils.Action(this.components);
			this._acDeviceExplorer = new TI.Utils.Action(this.components);
			this._acSendTopic = new TI.Utils.Action(this.components);
			this._acDeleteEvent = new TI.Utils.Action(this.components);
			this._acCopyEvent = new TI.Utils.Action(this.components);
			this._acPasteEvent = new TI.Utils.Action(this.components);
			this._acCopyTimeline = new TI.Utils.Action(this.components);
			this._acPasteTimeline = new TI.Utils.Action(this.components);
			this._acSendToClass = new TI.Utils.Action(this.components);
			this._acProperties = new TI.Utils.Action(this.components);
			this._acClose = new TI.Utils.Action(this.components);
			this._acSaveAs = new TI.Utils.Action(this.components);
			this._acSaveAllFiles = new TI.Utils.Action(this.components);
			this._acSelectDevice = new TI.Utils.Action(this.components);
			this._acImport = new TI.Utils.Action(this.components);
			this._acPrintPreview = new TI.Utils.Action(this.components);
			this._acPrintSetup = new TI.Utils.Action(this.components);
			this._acExit = new TI.Utils.Action(this.components);
			this._acNewEvent = new TI.Utils.Action(this.components);
			this._acNewTimeline = new TI.Utils.Action(this.components);
			this._acDeleteTimeline = new TI.Utils.Action(this.components);
			this._acDateFormat = new TI.Utils.Action(this.components);
			this._acView83PlusFileSize = new TI.Utils.Action(this.components);
			this._acViewToolbar = new TI.Utils.Action(this.components);
			this._acViewStatusBar = new TI.Utils.Action(this.components);
			this._acNewTIDocument = new TI.Utils.Action(this.components);
			this._acOptions = new TI.Utils.Action(this.components);
			this._acExportTimeline = new TI.Utils.Action(this.components);
			this._acMerge = new TI.Utils.Action(this.components);
			this._acSendTimespanApp = new TI.Utils.Action(this.components);
			this._acCascade = new TI.Utils.Action(this.components);
			this._acTile = new TI.Utils.Action(this.components);
			this._acArrangeIcons = new TI.Utils.Action(this.components);
			this._acCloseAll = new TI.Utils.Action(this.components);
			this._acHelpContents = new TI.Utils.Action(this.components);
			this._acAbout = new TI.Utils.Action(this.components);
			this._menuImages = new System.Windows.Forms.ImageList(this.components);
			this._mnuNew = new TI.Utils.MyMenuItem();
			this._mnuOpen = new TI.Utils.MyMenuItem();
			this._mnuClose = new TI.Utils.MyMenuItem();
			this._mnuSave = new TI.Utils.MyMenuItem();
			this._mnuSaveAs = new TI.Utils.MyMenuItem();
			this._mnuImport = new TI.Utils.MyMenuItem();
			this._mnuPrint = new TI.Utils.MyMenuItem();
			this._mnuPrintPreview = new TI.Utils.MyMenuItem();
			this._mnuPrintSetup = new TI.Utils.MyMenuItem();
			this._mnuProperties = new TI.Utils.MyMenuItem();
			this._mnuExit = new TI.Utils.MyMenuItem();
			this._mnuNewTimeline = new TI.Utils.MyMenuItem();
			this._mnuNewEvent = new TI.Utils.MyMenuItem();
			this._mnuCopyEvent = new TI.Utils.MyMenuItem();
			this._mnuCopyTimeline = new TI.Utils.MyMenuItem();
			this._mnuPasteEvent = new TI.Utils.MyMenuItem();
			this._mnuPasteTimeline = new TI.Utils.MyMenuItem();
			this._mnuDeleteEvent = new TI.Utils.MyMenuItem();
			this._mnuDeleteTimeline = new TI.Utils.MyMenuItem();
			this._mnuDateFormat = new TI.Utils.MyMenuItem();
			this._mnu83PlusFileSize = new TI.Utils.MyMenuItem();
			this._mnuViewToolbar = new TI.Utils.MyMenuItem();
			this._mnuViewStatusBar = new TI.Utils.MyMenuItem();
			this._mnuNewTIDocument = new TI.Utils.MyMenuItem();
			this._mnuDeviceExplorer = new TI.Utils.MyMenuItem();
			this._mnuCharMap = new TI.Utils.MyMenuItem();
			this._mnuSpellCheck = new TI.Utils.MyMenuItem();
			this._mnuOptions = new TI.Utils.MyMenuItem();
			this._mnuSendTopic = new TI.Utils.MyMenuItem();
			this._mnuExport = new TI.Utils.MyMenuItem();
			this._mnuMerge = new TI.Utils.MyMenuItem();
			this._mnuSendTimespanApp = new TI.Utils.MyMenuItem();
			this._mnuCascade = new TI.Utils.MyMenuItem();
			this._mnuTile = new TI.Utils.MyMenuItem();
			this._mnuCloseAll = new TI.Utils.MyMenuItem();
			this._mnuHelpContents = new TI.Utils.MyMenuItem();
			this._mnuAbout = new TI.Utils.MyMenuItem();
			this._mnuSaveAllFiles = new TI.Utils.MyMenuItem();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this._mnuFile = new TI.Utils.MyMenuItem();
			this._mnuSep1h = new TI.Utils.MyMenuItem();
			this._mnuSep1 = new TI.Utils.MyMenuItem();
			this._mnuSep2 = new TI.Utils.MyMenuItem();
			this._mnuSep3 = new TI.Utils.MyMenuItem();
			this._mnuSep4 = new TI.Utils.MyMenuItem();
			this._mnuEdit = new TI.Utils.MyMenuItem();
			this._mnuSep1g = new TI.Utils.MyMenuItem();
			this._mnuEditCopy = new TI.Utils.MyMenuItem();
			this._mnuEditPaste = new TI.Utils.MyMenuItem();
			this._mnuEditDelete = new TI.Utils.MyMenuItem();
			this._mnuEditNew = new TI.Utils.MyMenuItem();
			this._mnuSep5 = new TI.Utils.MyMenuItem();
			this._mnuView = new TI.Utils.MyMenuItem();
			this._mnuSep6 = new TI.Utils.MyMenuItem();
			this._mnuDeviceFileSize = new TI.Utils.MyMenuItem();
			this._mnuTools = new TI.Utils.MyMenuItem();
			this._mnuSep7 = new TI.Utils.MyMenuItem();
			this._mnuActions = new TI.Utils.MyMenuItem();
			this._mnuWindow = new TI.Utils.MyMenuItem();
			this._mnuSep11 = new TI.Utils.MyMenuItem();
			this._mnuHelp = new TI.Utils.MyMenuItem();
			this._mnuSep8 = new TI.Utils.MyMenuItem();
			this._mnuSep9 = new TI.Utils.MyMenuItem();
			this._cmbCategoryList = new System.Windows.Forms.ComboBox();
			this.menuItem1 = new TI.Utils.MyMenuItem();
			this.menuItem2 = new TI.Utils.MyMenuItem();
			this.SuspendLayout();
			this.Load += new System.EventHandler(this.onLoad);
			// 
			// _statusBar
			// 
			this._statusBar.Location = new System.Drawing.Point(0, 430);
			this._statusBar.Name = "_statusBar";
			this._statusBar.Size = new System.Drawing.Size(632, 16);
			this._statusBar.TabIndex = 2;
			// 
			// _toolbar
			// 
			this._toolbar.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this._toolbar.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						this._tbbNew,
																						this._tbbOpen,
																						this._tbbSave,
																						this._tbbPrint,
																						this._tbbSeperator,
																						this._tbbSpellChecker,
																						this._tbbCharMap,
																						this._tbbSeperator1,
																						this._tbbDeviceExplorer,
																						this._tbbSendToDevice,
																						this._tbbSeperator2,
																						this._tbbDelete,
																						this._tbbCopyEvent,
																						this._tbbPasteEvent,
																						this._tbbCopyTimeLine,
																						this._tbbPasteTimeLine,
																						this._tbbProperties});
			this._toolbar.ButtonSize = new System.Drawing.Size(31, 30);
			this._toolbar.DropDownArrows = true;
			this._toolbar.ImageList = this._toolbarImages;
			this._toolbar.Location = new System.Drawing.Point(0, 25);
			this._toolbar.Name = "_toolbar";
			this._toolbar.ShowToolTips = true;
			this._toolbar.Size = new System.Drawing.Size(632, 36);
			this._toolbar.TabIndex = 5;
			// 
			// _tbbNew
			// 
			this._actions.SetAction(this._tbbNew, this._acNew);
			this._tbbNew.ImageIndex = 0;
			this._tbbNew.ToolTipText = "New";
			// 
			// _tbbOpen
			// 
			this._actions.SetAction(this._tbbOpen, this._acOpen);
			this._tbbOpen.ImageIndex = 1;
			this._tbbOpen.ToolTipText = "Open";
			// 
			// _tbbSave
			// 
			this._actions.SetAction(this._tbbSave, this._acSave);
			this._tbbSave.ImageIndex = 2;
			this._tbbSave.ToolTipText = "Save";
			// 
			// _tbbPrint
			// 
			this._actions.SetAction(this._tbbPrint, this._acPrint);
			this._tbbPrint.ImageIndex = 3;
			this._tbbPrint.ToolTipText = "Print";
			// 
			// _tbbSeperator
			// 
			this._tbbSeperator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// _tbbSpellChecker
			// 
			this._actions.SetAction(this._tbbSpellChecker, this._acSpellCheck);
			this._tbbSpellChecker.ImageIndex = 4;
			this._tbbSpellChecker.ToolTipText = "Spell Check";
			// 
			// _tbbCharMap
			// 
			this._actions.SetAction(this._tbbCharMap, this._acCharMap);
			this._tbbCharMap.ImageIndex = 5;
			this._tbbCharMap.ToolTipText = "Character Map";
			// 
			// _tbbSeperator1
			// 
			this._tbbSeperator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// _tbbDeviceExplorer
			// 
			this._actions.SetAction(this._tbbDeviceExplorer, this._acDeviceExplorer);
			this._tbbDeviceExplorer.ImageIndex = 6;
			this._tbbDeviceExplorer.ToolTipText = "Device Explorer";
			// 
			// _tbbSendToDevice
			// 
			this._actions.SetAction(this._tbbSendToDevice, this._acSendTopic);
			this._tbbSendToDevice.ImageIndex = 7;
			this._tbbSendToDevice.ToolTipText = "Send Topic";
			// 
			// _tbbSeperator2
			// 
			this._tbbSeperator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// _tbbDelete
			// 
			this._actions.SetAction(this._tbbDelete, this._acDeleteEvent);
			this._tbbDelete.ImageIndex = 8;
			this._tbbDelete.ToolTipText = "Delete Event";
			// 
			// _tbbCopyEvent
			// 
			this._actions.SetAction(this._tbbCopyEvent, this._acCopyEvent);
			this._tbbCopyEvent.ImageIndex = 9;
			this._tbbCopyEvent.ToolTipText = "Copy Event";
			// 
			// _tbbPasteEvent
			// 
			this._actions.SetAction(this._tbbPasteEvent, this._acPasteEvent);
			this._tbbPasteEvent.ImageIndex = 10;
			this._tbbPasteEvent.ToolTipText = "Paste Event";
			// 
			// _tbbCopyTimeLine
			// 
			this._actions.SetAction(this._tbbCopyTimeLine, this._acCopyTimeline);
			this._tbbCopyTimeLine.ImageIndex = 11;
			this._tbbCopyTimeLine.ToolTipText = "Copy Timeline";
			// 
			// _tbbPasteTimeLine
			// 
			this._actions.SetAction(this._tbbPasteTimeLine, this._acPasteTimeline);
			this._tbbPasteTimeLine.ImageIndex = 12;
			this._tbbPasteTimeLine.ToolTipText = "Paste Timeline";
			// 
			// _tbbProperties
			// 
			this._actions.SetAction(this._tbbProperties, this._acProperties);
			this._tbbProperties.ImageIndex = 13;
			this._tbbProperties.ToolTipText = "Topic Properties";
			// 
			// _toolbarImages
			// 
			this._toolbarImages.ImageSize = new System.Drawing.Size(24, 24);
			this._toolbarImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _actions
			// 
			this._actions.Actions.AddRange(new TI.Utils.Action[] {
																	 this._acNew,
																	 this._acOpen,
																	 this._acClose,
																	 this._acSave,
																	 this._acSaveAs,
																	 this._acSaveAllFiles,
																	 this._acImport,
																	 this._acPrint,
																	 this._acPrintPreview,
																	 this._acPrintSetup,
																	 this._acProperties,
																	 this._acExit,
																	 this._acNewEvent,
																	 this._acNewTimeline,
																	 this._acCopyEvent,
																	 this._acCopyTimeline,
																	 this._acDeleteEvent,
																	 this._acDeleteTimeline,
																	 this._acPasteEvent,
																	 this._acPasteTimeline,
																	 this._acDateFormat,
																	 this._acView83PlusFileSize,
																	 this._acViewToolbar,
																	 this._acViewStatusBar,
																	 this._acDeviceExplorer,
																	 this._acNewTIDocument,
																	 this._acCharMap,
																	 this._acSpellCheck,
																	 this._acOptions,
																	 this._acSendTopic,
																	 this._acExportTimeline,
																	 this._acMerge,
																	 this._acSendTimespanApp,
																	 this._acCascade,
																	 this._acTile,
																	 this._acArrangeIcons,
																	 this._acCloseAll,
																	 this._acHelpContents,
																	 this._acAbout,
																	 this._acSendToClass});
			this._actions.ShowTextOnToolBar = false;
			this._actions.StdImageList = this._menuImages;
			this._actions.Tag = null;
			this._actions.TBImageList = this._toolbarImages;
			// 
			// _acNew
			// 
			this._acNew.Checked = false;
			this._acNew.Description = "Creates a new topic.";
			this._acNew.Enabled = true;
			this._acNew.Hint = "New";
			this._acNew.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this._acNew.StdImageIndex = 0;
			this._acNew.Tag = null;
			this._acNew.TBImageIndex = 0;
			this._acNew.Text = "&New...";
			this._acNew.Visible = true;
			this._acNew.Execute += new System.EventHandler(this._acNew_Execute);
			this._acNew.Update += new System.EventHandler(this._acNew_Update);
			// 
			// _acOpen
			// 
			this._acOpen.Checked = false;
			this._acOpen.Description = "Opens an existing topic.";
			this._acOpen.Enabled = true;
			this._acOpen.Hint = "Open";
			this._acOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this._acOpen.StdImageIndex = 1;
			this._acOpen.Tag = null;
			this._acOpen.TBImageIndex = 1;
			this._acOpen.Text = "&Open...";
			this._acOpen.Visible = true;
			this._acOpen.Execute += new System.EventHandler(this._acOpen_Execute);
			this._acOpen.Update += new System.EventHandler(this._acOpen_Update);
			// 
			// _acSave
			// 
			this._acSave.Checked = false;
			this._acSave.Description = "Save the current topic";
			this._acSave.Enabled = true;
			this._acSave.Hint = "Save";
			this._acSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this._acSave.StdImageIndex = 2;
			this._acSave.Tag = null;
			this._acSave.TBImageIndex = 2;
			this._acSave.Text = "&Save";
			this._acSave.Visible = true;
			this._acSave.Execute += new System.EventHandler(this._acSave_Execute);
			this._acSave.Update += new System.EventHandler(this._acSave_Update);
			// 
			// _acPrint
			// 
			this._acPrint.Checked = false;
			this._acPrint.Description = "Print the current topic.";
			this._acPrint.Enabled = true;
			this._acPrint.Hint = "Print";
			this._acPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this._acPrint.StdImageIndex = 3;
			this._acPrint.Tag = null;
			this._acPrint.TBImageIndex = 3;
			this._acPrint.Text = "&Print...";
			this._acPrint.Visible = true;
			this._acPrint.Execute += new System.EventHandler(this._acPrint_Execute);
			this._acPrint.Update += new System.EventHandler(this._acPrint_Update);
			// 
			// _acSpellCheck
			// 
			this._acSpellCheck.Checked = false;
			this._acSpellCheck.Description = "Opens the spell checker.";
			this._acSpellCheck.Enabled = true;
			this._acSpellCheck.Hint = "Spell Check";
			this._acSpellCheck.Shortcut = System.Windows.Forms.Shortcut.F7;
			this._acSpellCheck.StdImageIndex = 4;
			this._acSpellCheck.Tag = null;
			this._acSpellCheck.TBImageIndex = 4;
			this._acSpellCheck.Text = "&Spell Check...";
			this._acSpellCheck.Visible = true;
			this._acSpellCheck.Execute += new System.EventHandler(this._acSpellCheck_Execute);
			this._acSpellCheck.Update += new System.EventHandler(this._acSpellCheck_Update);
			// 
			// _acCharMap
			// 
			this._acCharMap.Checked = false;
			this._acCharMap.Description = "Opens the TI Character Map application.";
			this._acCharMap.Enabled = true;
			this._acCharMap.Hint = "Character Map";
			this._acCharMap.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
			this._acCharMap.StdImageIndex = 5;
			this._acCharMap.Tag = null;
			this._acCharMap.TBImageIndex = 5;
			this._acCharMap.Text = "TI &Character Map";
			this._acCharMap.Visible = true;
			this._acCharMap.Execute += new System.EventHandler(this._acCharMap_Execute);
			this._acCharMap.Update += new System.EventHandler(this._acCharMap_Update);
			// 
			// _acDeviceExplorer
			// 
			this._acDeviceExplorer.Checked = false;
			this._acDeviceExplorer.Description = "Opens the TI DeviceExplorer";
			this._acDeviceExplorer.Enabled = true;
			this._acDeviceExplorer.Hint = "Device Explorer";
			this._acDeviceExplorer.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			this._acDeviceExplorer.StdImageIndex = 6;
			this._acDeviceExplorer.Tag = null;
			this._acDeviceExplorer.TBImageIndex = 6;
			this._acDeviceExplorer.Text = "TI &DeviceExplorer";
			this._acDeviceExplorer.Visible = true;
			this._acDeviceExplorer.Execute += new System.EventHandler(this._acDeviceExplorer_Execute);
			this._acDeviceExplorer.Update += new System.EventHandler(this._acDeviceExplorer_Update);
			// 
			// _acSendTopic
			// 
			this._acSendTopic.Checked = false;
			this._acSendTopic.Description = "Sends this topic to the device.";
			this._acSendTopic.Enabled = true;
			this._acSendTopic.Hint = "Send Topic";
			this._acSendTopic.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
			this._acSendTopic.StdImageIndex = 7;
			this._acSendTopic.Tag = null;
			this._acSendTopic.TBImageIndex = 7;
			this._acSendTopic.Text = "&Send Topic to Device";
			this._acSendTopic.Visible = true;
			this._acSendTopic.Execute += new System.EventHandler(this._acSendTopic_Execute);
			this._acSendTopic.Update += new System.EventHandler(this._acSendTopic_Update);
			// 
			// _acDeleteEvent
			// 
			this._acDeleteEvent.Checked = false;
			this._acDeleteEvent.Description = "Deletes the selected event.";
			this._acDeleteEvent.Enabled = true;
			this._acDeleteEvent.Hint = "Delete Event";
			this._acDeleteEvent.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acDeleteEvent.StdImageIndex = 8;
			this._acDeleteEvent.Tag = null;
			this._acDeleteEvent.TBImageIndex = 8;
			this._acDeleteEvent.Text = "&Event";
			this._acDeleteEvent.Visible = true;
			this._acDeleteEvent.Execute += new System.EventHandler(this._acDeleteEvent_Execute);
			this._acDeleteEvent.Update += new System.EventHandler(this._acDeleteEvent_Update);
			// 
			// _acCopyEvent
			// 
			this._acCopyEvent.Checked = false;
			this._acCopyEvent.Description = "Copies the selected event.";
			this._acCopyEvent.Enabled = true;
			this._acCopyEvent.Hint = "Copy Event";
			this._acCopyEvent.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftC;
			this._acCopyEvent.StdImageIndex = 9;
			this._acCopyEvent.Tag = null;
			this._acCopyEvent.TBImageIndex = 9;
			this._acCopyEvent.Text = "&Event";
			this._acCopyEvent.Visible = true;
			this._acCopyEvent.Execute += new System.EventHandler(this._acCopyEvent_Execute);
			this._acCopyEvent.Update += new System.EventHandler(this._acCopyEvent_Update);
			// 
			// _acPasteEvent
			// 
			this._acPasteEvent.Checked = false;
			this._acPasteEvent.Description = "Pastes the copied event.";
			this._acPasteEvent.Enabled = true;
			this._acPasteEvent.Hint = "Paste Event";
			this._acPasteEvent.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftV;
			this._acPasteEvent.StdImageIndex = 10;
			this._acPasteEvent.Tag = null;
			this._acPasteEvent.TBImageIndex = 10;
			this._acPasteEvent.Text = "&Event";
			this._acPasteEvent.Visible = true;
			this._acPasteEvent.Execute += new System.EventHandler(this._acPasteEvent_Execute);
			this._acPasteEvent.Update += new System.EventHandler(this._acPasteEvent_Update);
			// 
			// _acCopyTimeline
			// 
			this._acCopyTimeline.Checked = false;
			this._acCopyTimeline.Description = "Copies the selected timeline.";
			this._acCopyTimeline.Enabled = true;
			this._acCopyTimeline.Hint = "Copy Timeline";
			this._acCopyTimeline.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF1;
			this._acCopyTimeline.StdImageIndex = 11;
			this._acCopyTimeline.Tag = null;
			this._acCopyTimeline.TBImageIndex = 11;
			this._acCopyTimeline.Text = "&Timeline";
			this._acCopyTimeline.Visible = true;
			this._acCopyTimeline.Execute += new System.EventHandler(this._acCopyTimeline_Execute);
			this._acCopyTimeline.Update += new System.EventHandler(this._acCopyTimeline_Update);
			// 
			// _acPasteTimeline
			// 
			this._acPasteTimeline.Checked = false;
			this._acPasteTimeline.Description = "Pastes the copied timeline.";
			this._acPasteTimeline.Enabled = true;
			this._acPasteTimeline.Hint = "Paste Timeline";
			this._acPasteTimeline.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF2;
			this._acPasteTimeline.StdImageIndex = 12;
			this._acPasteTimeline.Tag = null;
			this._acPasteTimeline.TBImageIndex = 12;
			this._acPasteTimeline.Text = "&Timeline";
			this._acPasteTimeline.Visible = true;
			this._acPasteTimeline.Execute += new System.EventHandler(this._acPasteTimeline_Execute);
			this._acPasteTimeline.Update += new System.EventHandler(this._acPasteTimeline_Update);
			// 
			// _acSendToClass
			// 
			this._acSendToClass.Checked = false;
			this._acSendToClass.Description = "Sets properties.";
			this._acSendToClass.Enabled = true;
			this._acSendToClass.Hint = "Send To Class";
			this._acSendToClass.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acSendToClass.StdImageIndex = 14;
			this._acSendToClass.Tag = null;
			this._acSendToClass.TBImageIndex = 14;
			this._acSendToClass.Text = "&Send To Class...";
			this._acSendToClass.Visible = true;
			this._acSendToClass.Execute += new System.EventHandler(this._acSendToClass_Execute);
			this._acSendToClass.Update += new System.EventHandler(this._acSendToClass_Update);
			// 
			// _acProperties
			// 
			this._acProperties.Checked = false;
			this._acProperties.Description = "Sets properties.";
			this._acProperties.Enabled = true;
			this._acProperties.Hint = "Topic Properties";
			this._acProperties.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acProperties.StdImageIndex = 13;
			this._acProperties.Tag = null;
			this._acProperties.TBImageIndex = 13;
			this._acProperties.Text = "Topic P&roperties...";
			this._acProperties.Visible = true;
			this._acProperties.Execute += new System.EventHandler(this._acProperties_Execute);
			this._acProperties.Update += new System.EventHandler(this._acProperties_Update);
			// 
			// _acClose
			// 
			this._acClose.Checked = false;
			this._acClose.Description = "Close the current topic";
			this._acClose.Enabled = true;
			this._acClose.Hint = "Close";
			this._acClose.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acClose.Tag = null;
			this._acClose.Text = "&Close";
			this._acClose.Visible = true;
			this._acClose.Execute += new System.EventHandler(this._acClose_Execute);
			this._acClose.Update += new System.EventHandler(this._acClose_Update);
			// 
			// _acSaveAs
			// 
			this._acSaveAs.Checked = false;
			this._acSaveAs.Description = "Save the current topic.";
			this._acSaveAs.Enabled = true;
			this._acSaveAs.Hint = "Save As";
			this._acSaveAs.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acSaveAs.Tag = null;
			this._acSaveAs.Text = "Save &As...";
			this._acSaveAs.Visible = true;
			this._acSaveAs.Execute += new System.EventHandler(this._acSaveAs_Execute);
			this._acSaveAs.Update += new System.EventHandler(this._acSaveAs_Update);
			// 
			// _acSaveAllFiles
			// 
			this._acSaveAllFiles.Checked = false;
			this._acSaveAllFiles.Description = "Save all open files.";
			this._acSaveAllFiles.Enabled = true;
			this._acSaveAllFiles.Hint = "Save All Files";
			this._acSaveAllFiles.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acSaveAllFiles.Tag = null;
			this._acSaveAllFiles.Text = "Save All &Files...";
			this._acSaveAllFiles.Visible = true;
			this._acSaveAllFiles.Execute += new System.EventHandler(this._acSaveAllFiles_Execute);
			this._acSaveAllFiles.Update += new System.EventHandler(this._acSaveAllFiles_Update);
			// 
			// _acSelectDevice
			// 
			this._acSelectDevice.Checked = false;
			this._acSelectDevice.Description = "Select a Device.";
			this._acSelectDevice.Enabled = true;
			this._acSelectDevice.Hint = "Select a Device";
			this._acSelectDevice.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acSelectDevice.Tag = null;
			this._acSelectDevice.Text = "&Select Device";
			this._acSelectDevice.Visible = true;
			this._acSelectDevice.Execute += new System.EventHandler(this._acSelectDevice_Execute);
			this._acSelectDevice.Update += new System.EventHandler(this._acSelectDevice_Update);
			// 
			// _acImport
			// 
			this._acImport.Checked = false;
			this._acImport.Description = "Import a topic.";
			this._acImport.Enabled = true;
			this._acImport.Hint = "Import";
			this._acImport.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acImport.Tag = null;
			this._acImport.Text = "&Import...";
			this._acImport.Visible = true;
			this._acImport.Execute += new System.EventHandler(this._acImport_Execute);
			this._acImport.Update += new System.EventHandler(this._acImport_Update);
			// 
			// _acPrintPreview
			// 
			this._acPrintPreview.Checked = false;
			this._acPrintPreview.Description = "Print the current topic with preview.";
			this._acPrintPreview.Enabled = true;
			this._acPrintPreview.Hint = "Print Preview";
			this._acPrintPreview.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acPrintPreview.Tag = null;
			this._acPrintPreview.Text = "Print P&review";
			this._acPrintPreview.Visible = true;
			this._acPrintPreview.Execute += new System.EventHandler(this._acPrintPreview_Execute);
			this._acPrintPreview.Update += new System.EventHandler(this._acPrintPreview_Update);
			// 
			// _acPrintSetup
			// 
			this._acPrintSetup.Checked = false;
			this._acPrintSetup.Description = "Changes printer and printing options.";
			this._acPrintSetup.Enabled = true;
			this._acPrintSetup.Hint = "Page Setup";
			this._acPrintSetup.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acPrintSetup.Tag = null;
			this._acPrintSetup.Text = "Page Set&up...";
			this._acPrintSetup.Visible = true;
			this._acPrintSetup.Execute += new System.EventHandler(this._acPrintSetup_Execute);
			this._acPrintSetup.Update += new System.EventHandler(this._acPageSetup_Update);
			// 
			// _acExit
			// 
			this._acExit.Checked = false;
			this._acExit.Description = "Exits the application.";
			this._acExit.Enabled = true;
			this._acExit.Hint = "Exit";
			this._acExit.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			this._acExit.Tag = null;
			this._acExit.Text = "E&xit";
			this._acExit.Visible = true;
			this._acExit.Execute += new System.EventHandler(this._acExit_Execute);
			this._acExit.Update += new System.EventHandler(this._acExit_Update);
			// 
			// _acNewEvent
			// 
			this._acNewEvent.Checked = false;
			this._acNewEvent.Description = "Create a new event.";
			this._acNewEvent.Enabled = true;
			this._acNewEvent.Hint = "New Event";
			this._acNewEvent.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acNewEvent.Tag = null;
			this._acNewEvent.Text = "&Event";
			this._acNewEvent.Visible = true;
			this._acNewEvent.Execute += new System.EventHandler(this._acNewEvent_Execute);
			this._acNewEvent.Update += new System.EventHandler(this._acNewEvent_Update);
			// 
			// _acNewTimeline
			// 
			this._acNewTimeline.Checked = false;
			this._acNewTimeline.Description = "Creates a new timeline.";
			this._acNewTimeline.Enabled = true;
			this._acNewTimeline.Hint = "New Timeline";
			this._acNewTimeline.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acNewTimeline.Tag = null;
			this._acNewTimeline.Text = "&Timeline";
			this._acNewTimeline.Visible = true;
			this._acNewTimeline.Execute += new System.EventHandler(this._acNewTimeline_Execute);
			this._acNewTimeline.Update += new System.EventHandler(this._acNewTimeline_Update);
			// 
			// _acDeleteTimeline
			// 
			this._acDeleteTimeline.Checked = false;
			this._acDeleteTimeline.Description = "Deletes the selected timeline.";
			this._acDeleteTimeline.Enabled = true;
			this._acDeleteTimeline.Hint = "Delete Timeline";
			this._acDeleteTimeline.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acDeleteTimeline.Tag = null;
			this._acDeleteTimeline.Text = "&Timeline";
			this._acDeleteTimeline.Visible = true;
			this._acDeleteTimeline.Execute += new System.EventHandler(this._acDeleteTimeline_Execute);
			this._acDeleteTimeline.Update += new System.EventHandler(this._acDeleteTimeline_Update);
			// 
			// _acDateFormat
			// 
			this._acDateFormat.Checked = false;
			this._acDateFormat.Description = "Changes the date format for the current topic.";
			this._acDateFormat.Enabled = true;
			this._acDateFormat.Hint = "Date Format";
			this._acDateFormat.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acDateFormat.Tag = null;
			this._acDateFormat.Text = "Date &Format...";
			this._acDateFormat.Visible = true;
			this._acDateFormat.Execute += new System.EventHandler(this._acDateFormat_Execute);
			this._acDateFormat.Update += new System.EventHandler(this._acDateFormat_Update);
			// 
			// _acView83PlusFileSize
			// 
			this._acView83PlusFileSize.Checked = false;
			this._acView83PlusFileSize.Description = "View the device file size for the TI-83 Plus Family/TI-84 Plus Family.";
			this._acView83PlusFileSize.Enabled = true;
			this._acView83PlusFileSize.Hint = "View TI-83 Plus Family/TI-84 Plus Family File Size";
			this._acView83PlusFileSize.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acView83PlusFileSize.Tag = null;
			this._acView83PlusFileSize.Text = "TI-83 Plus Family/TI-84 Plus Family";
			this._acView83PlusFileSize.Visible = true;
			this._acView83PlusFileSize.Execute += new System.EventHandler(this._acView83PlusFileSize_Execute);
			this._acView83PlusFileSize.Update += new System.EventHandler(this._acView83PlusFileSize_Update);
			// 
			// _acViewToolbar
			// 
			this._acViewToolbar.Checked = false;
			this._acViewToolbar.Description = "Shows or hides the toolbar.";
			this._acViewToolbar.Enabled = true;
			this._acViewToolbar.Hint = null;
			this._acViewToolbar.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acViewToolbar.Tag = null;
			this._acViewToolbar.Text = "Toolbar";
			this._acViewToolbar.Visible = true;
			this._acViewToolbar.Execute += new System.EventHandler(this._acViewToolbar_Execute);
			this._acViewToolbar.Update += new System.EventHandler(this._acViewToolbar_Update);
			// 
			// _acViewStatusBar
			// 
			this._acViewStatusBar.Checked = false;
			this._acViewStatusBar.Description = "Shows or hides the status bar.";
			this._acViewStatusBar.Enabled = true;
			this._acViewStatusBar.Hint = null;
			this._acViewStatusBar.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acViewStatusBar.Tag = null;
			this._acViewStatusBar.Text = "Status Bar";
			this._acViewStatusBar.Visible = true;
			this._acViewStatusBar.Execute += new System.EventHandler(this._acViewStatusBar_Execute);
			this._acViewStatusBar.Update += new System.EventHandler(this._acViewStatusBar_Update);
			// 
			// _acNewTIDocument
			// 
			this._acNewTIDocument.Checked = false;
			this._acNewTIDocument.Description = "Create a new TI document";
			this._acNewTIDocument.Enabled = true;
			this._acNewTIDocument.Hint = "Create a new TI document";
			this._acNewTIDocument.Tag = null;
			this._acNewTIDocument.Text = "&New TI Document...";
			this._acNewTIDocument.Visible = true;
			this._acNewTIDocument.Execute += new System.EventHandler(this._acNewTIDocument_Execute);
			this._acNewTIDocument.Update += new System.EventHandler(this._acNewTIDocument_Update);
			// 
			// _acOptions
			// 
			this._acOptions.Checked = false;
			this._acOptions.Description = "Displays TImeSpan application options.";
			this._acOptions.Enabled = true;
			this._acOptions.Hint = "Options";
			this._acOptions.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acOptions.Tag = null;
			this._acOptions.Text = "&Options...";
			this._acOptions.Visible = true;
			this._acOptions.Execute += new System.EventHandler(this._acOptions_Execute);
			this._acOptions.Update += new System.EventHandler(this._acOptions_Update);
			// 
			// _acExportTimeline
			// 
			this._acExportTimeline.Checked = false;
			this._acExportTimeline.Description = "Export timeline(s) as new topic.";
			this._acExportTimeline.Enabled = true;
			this._acExportTimeline.Hint = "Export Timeline";
			this._acExportTimeline.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acExportTimeline.Tag = null;
			this._acExportTimeline.Text = "&Export Timeline(s) as a New Topic";
			this._acExportTimeline.Visible = true;
			this._acExportTimeline.Execute += new System.EventHandler(this._acExportTimeline_Execute);
			this._acExportTimeline.Update += new System.EventHandler(this._acExportTimeline_Update);
			// 
			// _acMerge
			// 
			this._acMerge.Checked = false;
			this._acMerge.Description = "Merge multiple timelines.";
			this._acMerge.Enabled = true;
			this._acMerge.Hint = "Merge";
			this._acMerge.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acMerge.Tag = null;
			this._acMerge.Text = "&Merge Timelines...";
			this._acMerge.Visible = true;
			this._acMerge.Execute += new System.EventHandler(this._acMerge_Execute);
			this._acMerge.Update += new System.EventHandler(this._acMerge_Update);
			// 
			// _acSendTimespanApp
			// 
			this._acSendTimespanApp.Checked = false;
			this._acSendTimespanApp.Description = "Sends the TImeSpan application to the device.";
			this._acSendTimespanApp.Enabled = true;
			this._acSendTimespanApp.Hint = "Send TImeSpan Application";
			this._acSendTimespanApp.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acSendTimespanApp.Tag = null;
			this._acSendTimespanApp.Text = "&Send TImeSpan Application";
			this._acSendTimespanApp.Visible = true;
			this._acSendTimespanApp.Execute += new System.EventHandler(this._acSendTimespanApp_Execute);
			this._acSendTimespanApp.Update += new System.EventHandler(this._acSendTimespanApp_Update);
			// 
			// _acCascade
			// 
			this._acCascade.Checked = false;
			this._acCascade.Description = "Arranges windows so they overlap.";
			this._acCascade.Enabled = true;
			this._acCascade.Hint = "Cascade";
			this._acCascade.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acCascade.Tag = null;
			this._acCascade.Text = "&Cascade";
			this._acCascade.Visible = true;
			this._acCascade.Execute += new System.EventHandler(this._acCascade_Execute);
			this._acCascade.Update += new System.EventHandler(this._acCascade_Update);
			// 
			// _acTile
			// 
			this._acTile.Checked = false;
			this._acTile.Description = "Aranges windows as non-overlapping tiles.";
			this._acTile.Enabled = true;
			this._acTile.Hint = "Tile";
			this._acTile.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acTile.Tag = null;
			this._acTile.Text = "&Tile";
			this._acTile.Visible = true;
			this._acTile.Execute += new System.EventHandler(this._acTile_Execute);
			this._acTile.Update += new System.EventHandler(this._acTile_Update);
			// 
			// _acArrangeIcons
			// 
			this._acArrangeIcons.Checked = false;
			this._acArrangeIcons.Description = "Arranges icons at the bottom of the window.";
			this._acArrangeIcons.Enabled = true;
			this._acArrangeIcons.Hint = "Arrange Icons";
			this._acArrangeIcons.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acArrangeIcons.Tag = null;
			this._acArrangeIcons.Text = "Arrange &Icons";
			this._acArrangeIcons.Visible = true;
			this._acArrangeIcons.Execute += new System.EventHandler(this._acArrangeIcons_Execute);
			this._acArrangeIcons.Update += new System.EventHandler(this._acArrangeIcons_Update);
			// 
			// _acCloseAll
			// 
			this._acCloseAll.Checked = false;
			this._acCloseAll.Description = "Closes all topics.";
			this._acCloseAll.Enabled = true;
			this._acCloseAll.Hint = "Close All";
			this._acCloseAll.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftW;
			this._acCloseAll.Tag = null;
			this._acCloseAll.Text = "C&lose All";
			this._acCloseAll.Visible = true;
			this._acCloseAll.Execute += new System.EventHandler(this._acCloseAll_Execute);
			this._acCloseAll.Update += new System.EventHandler(this._acCloseAll_Update);
			// 
			// _acHelpContents
			// 
			this._acHelpContents.Checked = false;
			this._acHelpContents.Description = "Displays TImeSpan help.";
			this._acHelpContents.Enabled = true;
			this._acHelpContents.Hint = "Help Contents";
			this._acHelpContents.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acHelpContents.Tag = null;
			this._acHelpContents.Text = "&Contents";
			this._acHelpContents.Visible = true;
			this._acHelpContents.Execute += new System.EventHandler(this._acHelpContents_Execute);
			this._acHelpContents.Update += new System.EventHandler(this._acHelpContents_Update);
			// 
			// _acAbout
			// 
			this._acAbout.Checked = false;
			this._acAbout.Description = "Displays the about dialog.";
			this._acAbout.Enabled = true;
			this._acAbout.Hint = "About";
			this._acAbout.Shortcut = System.Windows.Forms.Shortcut.None;
			this._acAbout.Tag = null;
			this._acAbout.Text = "&About TImeSpan Creator";
			this._acAbout.Visible = true;
			this._acAbout.Execute += new System.EventHandler(this._acAbout_Execute);
			this._acAbout.Update += new System.EventHandler(this._acAbout_Update);
			// 
			// _menuImages
			// 
			this._menuImages.ImageSize = new System.Drawing.Size(16, 16);
			this._menuImages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// _mnuNew
			// 
			this._actions.SetAction(this._mnuNew, this._acNew);
			this._mnuNew.Description = "Creates a new topic.";
			this._mnuNew.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this._mnuNew.Text = "&New...";
			// 
			// _mnuOpen
			// 
			this._actions.SetAction(this._mnuOpen, this._acOpen);
			this._mnuOpen.Description = "Opens an existing topic.";
			this._mnuOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this._mnuOpen.Text = "&Open...";
			// 
			// _mnuClose
			// 
			this._actions.SetAction(this._mnuClose, this._acClose);
			this._mnuClose.Description = "Close the current topic";
			this._mnuClose.Text = "&Close";
			// 
			// _mnuSave
			// 
			this._actions.SetAction(this._mnuSave, this._acSave);
			this._mnuSave.Description = "Save the current topic";
			this._mnuSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this._mnuSave.Text = "&Save";
			// 
			// _mnuSaveAs
			// 
			this._actions.SetAction(this._mnuSaveAs, this._acSaveAs);
			this._mnuSaveAs.Description = "Save the current topic.";
			this._mnuSaveAs.Text = "Save &As...";
			// 
			// _mnuImport
			// 
			this._actions.SetAction(this._mnuImport, this._acImport);
			this._mnuImport.Description = "Import a topic.";
			this._mnuImport.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
			this._mnuImport.Text = "&Insert From File...";
			// 
			// _mnuPrint
			// 
			this._actions.SetAction(this._mnuPrint, this._acPrint);
			this._mnuPrint.Description = "Print the current topic.";
			this._mnuPrint.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
			this._mnuPrint.Text = "&Print...";
			// 
			// _mnuPrintPreview
			// 
			this._actions.SetAction(this._mnuPrintPreview, this._acPrintPreview);
			this._mnuPrintPreview.Description = "Print the current topic with preview.";
			this._mnuPrintPreview.Text = "Prin&t Preview";
			// 
			// _mnuPrintSetup
			// 
			this._actions.SetAction(this._mnuPrintSetup, this._acPrintSetup);
			this._mnuPrintSetup.Description = "Changes printer and printing options.";
			this._mnuPrintSetup.Text = "Page Set&up...";
			// 
			// _mnuProperties
			// 
			this._actions.SetAction(this._mnuProperties, this._acProperties);
			this._mnuProperties.Description = "Sets properties.";
			this._mnuProperties.Text = "Topic P&roperties...";
			// 
			// _mnuExit
			// 
			this._actions.SetAction(this._mnuExit, this._acExit);
			this._mnuExit.Description = "Exits the application.";
			this._mnuExit.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			this._mnuExit.Text = "E&xit";
			// 
			// _mnuNewTimeline
			// 
			this._actions.SetAction(this._mnuNewTimeline, this._acNewTimeline);
			this._mnuNewTimeline.Description = "Creates a new timeline.";
			this._mnuNewTimeline.Text = "&Timeline";
			// 
			// _mnuNewEvent
			// 
			this._actions.SetAction(this._mnuNewEvent, this._acNewEvent);
			this._mnuNewEvent.Description = "Create a new event.";
			this._mnuNewEvent.Text = "&Event";
			// 
			// _mnuCopyEvent
			// 
			this._actions.SetAction(this._mnuCopyEvent, this._acCopyEvent);
			this._mnuCopyEvent.Description = "Copies the selected event.";
			this._mnuCopyEvent.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftC;
			this._mnuCopyEvent.Text = "&Event";
			// 
			// _mnuCopyTimeline
			// 
			this._actions.SetAction(this._mnuCopyTimeline, this._acCopyTimeline);
			this._mnuCopyTimeline.Description = "Copies the selected timeline.";
			this._mnuCopyTimeline.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF1;
			this._mnuCopyTimeline.Text = "&Timeline";
			// 
			// _mnuPasteEvent
			// 
			this._actions.SetAction(this._mnuPasteEvent, this._acPasteEvent);
			this._mnuPasteEvent.Description = "Pastes the copied event.";
			this._mnuPasteEvent.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftV;
			this._mnuPasteEvent.Text = "&Event";
			// 
			// _mnuPasteTimeline
			// 
			this._actions.SetAction(this._mnuPasteTimeline, this._acPasteTimeline);
			this._mnuPasteTimeline.Description = "Pastes the copied timeline.";
			this._mnuPasteTimeline.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF2;
			this._mnuPasteTimeline.Text = "&Timeline";
			// 
			// _mnuDeleteEvent
			// 
			this._actions.SetAction(this._mnuDeleteEvent, this._acDeleteEvent);
			this._mnuDeleteEvent.Description = "Deletes the selected event.";
			this._mnuDeleteEvent.Text = "&Event";
			// 
			// _mnuDeleteTimeline
			// 
			this._actions.SetAction(this._mnuDeleteTimeline, this._acDeleteTimeline);
			this._mnuDeleteTimeline.Description = "Deletes the selected timeline.";
			this._mnuDeleteTimeline.Text = "&Timeline";
			// 
			// _mnuDateFormat
			// 
			this._actions.SetAction(this._mnuDateFormat, this._acDateFormat);
			this._mnuDateFormat.Description = "Changes the date format for the current topic.";
			this._mnuDateFormat.Text = "Date &Format...";
			// 
			// _mnu83PlusFileSize
			// 
			this._actions.SetAction(this._mnu83PlusFileSize, this._acView83PlusFileSize);
			this._mnu83PlusFileSize.Description = "View the device file size for the TI-83 Plus Family/TI-84 Plus Family.";
			this._mnu83PlusFileSize.Text = "TI-83 Plus Family/TI-84 Plus Family\t";
			// 
			// _mnuViewToolbar
			// 
			this._actions.SetAction(this._mnuViewToolbar, this._acViewToolbar);
			this._mnuViewToolbar.Description = "Shows or hides the toolbar.";
			this._mnuViewToolbar.Text = "Toolbar";
			// 
			// _mnuViewStatusBar
			// 
			this._actions.SetAction(this._mnuViewStatusBar, this._acViewStatusBar);
			this._mnuViewStatusBar.Description = "Shows or hides the status bar.";
			this._mnuViewStatusBar.Text = "Status Bar";
			// 
			// _mnuNewTIDocument
			// 
			this._actions.SetAction(this._mnuNewTIDocument, this._acNewTIDocument);
			this._mnuNewTIDocument.Description = "Create a new TI document";
			this._mnuNewTIDocument.Text = "&New TI Document...";
			// 
			// _mnuDeviceExplorer
			// 
			this._actions.SetAction(this._mnuDeviceExplorer, this._acDeviceExplorer);
			this._mnuDeviceExplorer.Description = "Opens the TI DeviceExplorer";
			this._mnuDeviceExplorer.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			this._mnuDeviceExplorer.Text = "TI &DeviceExplorer";
			// 
			// _mnuCharMap
			// 
			this._actions.SetAction(this._mnuCharMap, this._acCharMap);
			this._mnuCharMap.Description = "Opens the TI Character Map application.";
			this._mnuCharMap.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
			this._mnuCharMap.Text = "TI &Character Map";
			// 
			// _mnuSpellCheck
			// 
			this._actions.SetAction(this._mnuSpellCheck, this._acSpellCheck);
			this._mnuSpellCheck.Description = "Opens the spell checker.";
			this._mnuSpellCheck.Shortcut = System.Windows.Forms.Shortcut.F7;
			this._mnuSpellCheck.Text = "&Spell Check...";
			// 
			// _mnuOptions
			// 
			this._actions.SetAction(this._mnuOptions, this._acOptions);
			this._mnuOptions.Description = "Displays TImeSpan application options.";
			this._mnuOptions.Text = "&Options...";
			// 
			// _mnuSendTopic
			// 
			this._actions.SetAction(this._mnuSendTopic, this._acSendTopic);
			this._mnuSendTopic.Description = "Sends this topic to the device.";
			this._mnuSendTopic.Text = "Send &Topic to Device";
			// 
			// _mnuExport
			// 
			this._actions.SetAction(this._mnuExport, this._acExportTimeline);
			this._mnuExport.Description = "Export timeline(s) as a new topic.";
			this._mnuExport.Text = "&Export Timeline(s) as a New Topic...";
			// 
			// _mnuMerge
			// 
			this._actions.SetAction(this._mnuMerge, this._acMerge);
			this._mnuMerge.Description = "Merge multiple timelines.";
			this._mnuMerge.Text = "&Merge Timelines...";
			// 
			// _mnuSendTimespanApp
			// 
			this._actions.SetAction(this._mnuSendTimespanApp, this._acSendTimespanApp);
			this._mnuSendTimespanApp.Description = "Sends the TImeSpan application to the device.";
			this._mnuSendTimespanApp.Text = "Send TImeSpan &Application";
			// 
			// _mnuCascade
			// 
			this._actions.SetAction(this._mnuCascade, this._acCascade);
			this._mnuCascade.Description = "Arranges windows so they overlap.";
			this._mnuCascade.Text = "&Cascade";
			// 
			// _mnuTile
			// 
			this._actions.SetAction(this._mnuTile, this._acTile);
			this._mnuTile.Description = "Aranges windows as non-overlapping tiles.";
			this._mnuTile.Text = "&Tile";
			// 
			// _mnuCloseAll
			// 
			this._actions.SetAction(this._mnuCloseAll, this._acCloseAll);
			this._mnuCloseAll.Description = "Closes all topics.";
			this._mnuCloseAll.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftW;
			this._mnuCloseAll.Text = "C&lose All";
			// 
			// _mnuHelpContents
			// 
			this._actions.SetAction(this._mnuHelpContents, this._acHelpContents);
			this._mnuHelpContents.Description = "Displays TImeSpan help.";
			this._mnuHelpContents.Shortcut = System.Windows.Forms.Shortcut.F1;
			this._mnuHelpContents.Text = "TImeSpan Creator &Help";
			// 
			// _mnuAbout
			// 
			this._actions.SetAction(this._mnuAbout, this._acAbout);
			this._mnuAbout.Description = "Displays the about dialog.";
			this._mnuAbout.Text = "&About TImeSpan Creator";
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new TI.Utils.MyMenuItem[] {
																		   this._mnuFile,
																		   this._mnuEdit,
																		   this._mnuView,
																		   this._mnuTools,
																		   this._mnuActions,
																		   this._mnuWindow,
																		   this._mnuHelp});
			// 
			// _mnuFile
			// 
			this._mnuFile.MenuItems.AddRange(new TI.Utils.MyMenuItem[] {
																		   this._mnuNew,
																		   this._mnuOpen,
																		   this._mnuClose,
																		   this._mnuCloseAll,
																		   this._mnuSep1h,
																		   this._mnuSave,
																		   this._mnuSaveAs,
																		   this._mnuSaveAllFiles,
																		   this._mnuSep1,
																		   this._mnuExport,
																		   this._mnuSep2,
																		   this._mnuPrint,
																		   this._mnuPrintPreview,
																		   this._mnuPrintSetup,
																		   this._mnuSep3,
																		   this._mnuProperties,
																		   this._mnuSep4,
																		   this._mnuExit});
			this._mnuFile.Text = "&File";
			// 
			// _mnuSep1h
			// 
			this._mnuSep1h.Text = "-";
			// 
			// _mnuSep1
			// 
			this._mnuSep1.Text = "-";
			// 
			// _mnuSep2
			// 
			this._mnuSep2.Text = "-";
			// 
			// _mnuSep3
			// 
			this._mnuSep3.Text = "-";
			// 
			// _mnuSep4
			// 
			this._mnuSep4.Text = "-";
			// 
			// _mnuEdit
			// 
			this._mnuEdit.MenuItems.AddRange(new TI.Utils.MyMenuItem[] {
																		   this._mnuDateFormat,
																		   this._mnuSep1g,
																		   this._mnuEditCopy,
																		   this._mnuEditPaste,
																		   this._mnuEditDelete,
																		   this._mnuEditNew,
																		   this._mnuSep5,
																		   this._mnuMerge,
																		   this._mnuImport});
			this._mnuEdit.Text = "&Edit";
			// 
			// _mnuSep1g
			// 
			this._mnuSep1g.Text = "-";
			// 
			// _mnuEditCopy
			// 
			this._mnuEditCopy.MenuItems.AddRange(new TI.Utils.MyMenuItem[] {
																			   this._mnuCopyEvent,
																			   this._mnuCopyTimeline});
			this._mnuEditCopy.Text = "&Copy";
			// 
			// _mnuEditPaste
			// 
			this._mnuEditPaste.MenuItems.AddRange(new TI.Utils.MyMenuItem[] {
																				this._mnuPasteEvent,
																				this._mnuPasteTimeline});
			this._mnuEditPaste.Text = "&Paste";
			// 
			// _mnuEditDelete
			// 
			this._mnuEditDelete.MenuItems.AddRange(new TI.Utils.MyMenuItem[] {
																				 this._mnuDeleteEvent,
																				 this._mnuDeleteTimeline});
			this._mnuEditDelete.Text = "&Delete";
			// 
			// _mnuEditNew
			// 
			this._mnuEditNew.MenuItems.AddRange(new TI.Utils.MyMenuItem[] {
																			  this._mnuNewTimeline,
																			  this._mnuNewEvent});
			this._mnuEditNew.Text = "&New";
			// 
			// _mnuSep5
			// 
			this._mnuSep5.Text = "-";
			// 
			// _mnuView
			// 
			this._mnuView.MenuItems.AddRange(new TI.Utils.MyMenuItem[] {
																		   this._mnuViewToolbar,
																		   this._mnuViewStatusBar,
																		   this._mnuSep6,
																		   this._mnuDeviceFileSize});
			this._mnuView.Text = "&View";
			// 
			// _mnuSep6
			// 
			this._mnuSep6.Text = "-";
			// 
			// _mnuDeviceFileSize
			// 
			this._mnuDeviceFileSize.MenuItems.AddRange(new TI.Utils.MyMenuItem[] {
																					 this._mnu83PlusFileSize});
			this._mnuDeviceFileSize.Text = "&Device File Size as";
			// 
			// _mnuTools
			// 
			this._mnuTools.MenuItems.AddRange(new TI.Utils.MyMenuItem[] {
																			this._mnuDeviceExplorer,
																			this._mnuNewTIDocument,
																			this._mnuCharMap,
																			this._mnuSpellCheck,
																			this._mnuSep7,
																			this._mnuOptions});
			this._mnuTools.Text = "&Tools";
			// 
			// _mnuSep7
			// 
			this._mnuSep7.Text = "-";
			// 
			// _mnuActions
			// 
			this._mnuActions.MenuItems.AddRange(new TI.Utils.MyMenuItem[] {
																			  this._mnuSendTopic,
																			  this._mnuSendTimespanApp,
																			  this.menuItem1,
																			  this.menuItem2});
			this._mnuActions.Text = "&Actions";
			// 
			// _mnuWindow
			// 
			this._mnuWindow.MenuItems.AddRange(new TI.Utils.MyMenuItem[] {
																			 this._mnuCascade,
																			 this._mnuSep11});
			this._mnuWindow.Text = "&Window";
			// 
			// _mnuSep11
			// 
			this._mnuSep11.Text = "-";
			// 
			// _mnuHelp
			// 
			this._mnuHelp.MenuItems.AddRange(new TI.Utils.MyMenuItem[] {
																		   this._mnuHelpContents,
																		   this._mnuAbout});
			this._mnuHelp.Text = "&Help";
			// 
			// _mnuSep8
			// 
			this._mnuSep8.Text = "-";
			// 
			// _mnuSep9
			// 
			this._mnuSep9.Text = "-";
			// 
			// _cmbCategoryList
			// 
			this._cmbCategoryList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._cmbCategoryList.Location = new System.Drawing.Point(495, 9);
			this._cmbCategoryList.Name = "_cmbCategoryList";
			this._cmbCategoryList.Size = new System.Drawing.Size(134, 21);
			this._cmbCategoryList.TabIndex = 9;
			this._cmbCategoryList.SelectedIndexChanged += new System.EventHandler(this.CategoryItem_Changed);
			// 
			// _mnuSaveAllFiles
			// 
			this._actions.SetAction(this._mnuSaveAllFiles, this._acSaveAllFiles);
			this._mnuSaveAllFiles.Description = "Save all open files.";
			this._mnuSaveAllFiles.Text = "Save All &Files";
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "-";
			// 
			// menuItem2
			// 
			this._actions.SetAction(this.menuItem2, this._acSelectDevice);
			this.menuItem2.Index = 3;
			this.menuItem2.Text = "&Select Device";
			// 
			// FrmMain
			// 
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 446);
			this.Controls.Add(this._cmbCategoryList);
			this.Controls.Add(this._statusBar);
			this.Controls.Add(this._toolbar);
			this.Menu = this.mainMenu;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.IsMdiContainer = true;
			this.Name = "FrmMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "TImeSpan Creator";
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this._frmMain_DragEnter);
			this.DragOver += new System.Windows.Forms.DragEventHandler(this.FrmMain_DragOver);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this._frmMain_DragDrop);
			this.Resize += new System.EventHandler(this.FrmMain_Resize);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FrmMain_Closing);
			this.Move += new System.EventHandler(this.FrmMain_Move);
			this.Activated += new System.EventHandler(this.FrmMain_Activated);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// A single-threaded apartment is required by Windows Forms and by the COM components that
		/// this class creates for device and file work.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Registering the same string in every process yields one shared message number across
			// all instances.
			TImeSpanLoadFileMessage = Win32.RegisterWindowMessage("TImeSpanMutex{784232D1-B11E-0D84-2612-6F6F87FE8B62}");
			// Whoever owns this named mutex is the primary instance; it is created unowned and
			// tested below with a zero timeout.
			Mutex mtxTimespan = new Mutex(false, "TImeSpanMutex{E1F0A552-658B-4f57-B0FC-ED2B93EAC653}");
            // Serializes startup: each launching process waits here, so only one at a time checks
            // for a primary and writes the argument mapping.
            sendParametersMutex = new Mutex(false, "TImSpan sendParametersMutex");
			// Waits up to 120000 ms (two minutes); on timeout the process shows a message and
			// exits without doing anything.
			if(!sendParametersMutex.WaitOne(120000, false))
			{
				MessageBox.Show("failed to get parameter mutes");
				return;
			}
			// WaitOne(0) returns at once; false means another process owns the primary mutex, so
			// this launch only forwards its arguments and quits.
			if(!mtxTimespan.WaitOne(0, false))
			{
				// Another instance is running: hand the arguments over to it
				// through a shared memory mapping and a broadcast message.
				try
				{
					// Each argument gets a fixed 255-byte slot, with a 4096-byte minimum; for
					// example, 3 arguments need 766 bytes, rounded up to 4096, while 20 arguments
					// need 5101.
					uint memNeeded = (uint)(1 + args.Length * 255);
					if (memNeeded < 4096)
					{
						memNeeded = 4096;
					}
					// Creates a paging-file-backed mapping under a fixed name; ReadFileMapping in
					// the primary opens the same name to read the slots.
					IntPtr hMapFile = Win32.CreateFileMapping(Win32.INVALID_HANDLE_VALUE, new IntPtr(0), Win32.PAGE_READWRITE, 0, memNeeded, "TImeSpanMapFile{5A8FCC58-5184-57E4-3817-7DB6488C888A}");
					if (hMapFile == Win32.INVALID_HANDLE_VALUE)
					{
						throw new Exception("Failed to create file mapping");
					}

					// A size of 0 maps the whole mapping into this process.
					IntPtr pMapFile = Win32.MapViewOfFile(hMapFile, Win32.FILE_MAP_ALL_ACCESS, 0, 0, 0);
					if (pMapFile.ToInt64() == 0 || pMapFile.ToInt64() == -1)
					{
						throw new Exception("Failed to map view of file");
					}
					// The zero-filled buffer marks unused slots and string ends with 0. Argument i
					// starts at offset i*255 and is cut at 255 characters, and each char keeps
					// only its low byte. For example, "a.tsd" fills bytes 0-4 and a second
					// argument starts at byte 255.
					byte[] sArguments = new byte[memNeeded];
					Array.Clear(sArguments, 0, (int)memNeeded);
					int i = 0;
					foreach(string sCommand in args)
					{
						for (int j = 0; j < sCommand.Length; j++)
						{
							if (j >= 255)
							{
								break;
							}
							sArguments[(i * 255) + j] = (byte)sCommand[j];
						}
						i++;
					}
					
					// Copies the buffer into the shared view byte by byte.
					for(int j = 0; j < sArguments.Length; j++)
					{
						Marshal.WriteByte(pMapFile, j, sArguments[j]);
					}

					IntPtr retVal = IntPtr.Zero;
					// Broadcasts to every top-level window with the mapping size in lParam,
					// waiting at most 100 ms per window; the primary's WndProc reads the mapping
					// while this call is pending.
					Win32.SendMessageTimeout(Win32.HWND_BROADCAST, TImeSpanLoadFileMessage, 0, memNeeded, Win32.SMTO_BLOCK, 100, ref retVal);

					// The view and handle are released only after the broadcast returns, because
					// the receiver reads the mapping during its handling of the message.
					Win32.UnmapViewOfFile(pMapFile);
					Win32.CloseHandle(hMapFile);
				}
				catch(Exception e)
				{
					Console.WriteLine(e.Message);
					System.Windows.Forms.MessageBox.Show(e.Message);
				}
				// Lets the next launching process proceed, then exits without creating a window.
				FrmMain.sendParametersMutex.ReleaseMutex();
				FrmMain.sendParametersMutex.Close();
				mtxTimespan.Close();
				return;
			}
			else
			{
				// The primary releases the startup mutex before running its UI, so later launches
				// can forward their arguments while this one runs.
				FrmMain.sendParametersMutex.ReleaseMutex();
				// The main window is created only if this class registry key exists; otherwise a
				// message is shown and the process ends.
				RegistryKey Key = Registry.ClassesRoot.OpenSubKey("TI Connect");
				if(Key ==null)
				{
					System.Windows.Forms.MessageBox.Show("TI-Connect was not found on this computer.  TI-Connect is required for TImeSpan to function properly.",Resource.IDS_APP_TITLE);
				}
				else
				{
					// Application.Run blocks until the main form closes.
					System.Windows.Forms.Application.Run(new FrmMain(args));
				}

				// The primary mutex is released only after the message loop ends, so the next
				// launch becomes primary only once this window is gone.
				mtxTimespan.ReleaseMutex();
				mtxTimespan.Close();
				FrmMain.sendParametersMutex.Close();
			}
		}

		/// <summary>
		/// Restores the saved bounds and maximized state that FrmMain_Closing wrote, then opens the
		/// command-line files. That way files open into a window that already has its final size.
		/// </summary>
		private void onLoad(Object sender, EventArgs e)
		{
			// The main window comes back where FrmMain_Closing left it, after Mono has scaled the
			// form to its font.
			Bounds = new Rectangle(Config.global.FrmMainLeft, Config.global.FrmMainTop, Config.global.FrmMainWidth, Config.global.FrmMainHeight);
			if (Config.global.FrmMainMaximized)
				WindowState = FormWindowState.Maximized;
			// Uses the arguments the constructor stored.
			ProcessParameters(CommandLineArgs);
		}

		/// <summary>
		/// Scans the arguments in order with case-sensitive matching. "/NEW" creates a topic and
		/// ignores every remaining argument. "-calc" flags every file after it as a new topic. Any
		/// other argument is opened as a file. For example, ["a.tsd","-calc","b.8xv"] opens a.tsd
		/// normally and opens b.8xv with _newTopic set.
		/// </summary>
		protected void ProcessParameters(string[] parameters)
		{
			bool calcFile = false;
			foreach(string sCommand in parameters)
			{
				// The return, not a break, means arguments after "/NEW" are never opened.
				if (sCommand.Equals("/NEW"))
				{
					CreateNewTopic();
					return;
				}
				else if(sCommand.Equals("-calc"))
				{
					// The flag is never cleared, so it applies to all later file arguments, not
					// just the next one.
					calcFile=true;
					continue;
				}
				else
				{
					ChildWindow childWindow=Open_FileName(sCommand);
					// Open_FileName returns null when the file is already open or fails to load,
					// and then nothing is flagged.
					if(childWindow!=null)
					if(calcFile)
					{
						childWindow._newTopic=true;
					}
				}
			}
		}

		/// <summary>
		/// Two messages are intercepted before default handling; all other messages go to the base
		/// class.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// Skipping base.WndProc swallows the close when CloseAllOfIt returns false, which
			// happens when a transfer is running or a child cancels.
			if(m.Msg == WM_CLOSE)
			{
				if(!CloseAllOfIt())
				{
					return;
				}
			}
			else if(m.Msg == TImeSpanLoadFileMessage)
			{
				// A nonzero Result tells the sending process the message was handled.
				m.Result = new IntPtr(1);
				// lParam carries the mapping size chosen by the sending process.
				ReadFileMapping((int)m.LParam);
				// Brings this window forward so the forwarded files appear in front of the user.
				base.Activate();
				return;
			}
			base.WndProc (ref m);
		}
	
		/// <summary>
		/// Reads the argument slots written by a second launch. Slots are read from offset 0 in
		/// steps of 255 until one starts with 0, and each string stops at a 0 byte or after 255
		/// characters. For example, slots "a.tsd" and "b.8xv" followed by a zero slot yield two
		/// arguments. Failures are only written to the console.
		/// </summary>
		protected void ReadFileMapping(int memNeeded)
		{
			try
			{
				// With the name already in use, the existing mapping written by the other process
				// is opened rather than a new empty one.
				IntPtr hMapFile = Win32.CreateFileMapping(Win32.INVALID_HANDLE_VALUE, new IntPtr(0), Win32.PAGE_READWRITE, 0, (uint)memNeeded, "TImeSpanMapFile{5A8FCC58-5184-57E4-3817-7DB6488C888A}");
				if (hMapFile == Win32.INVALID_HANDLE_VALUE)
				{
					throw new Exception("Failed to create file mapping");
				}

				IntPtr pMapFile = Win32.MapViewOfFile(hMapFile, Win32.FILE_MAP_ALL_ACCESS, 0, 0, 0);
				if (pMapFile.ToInt64() == 0 || pMapFile.ToInt64() == -1)
				{
					throw new Exception("Failed to map view of file");
				}

				ArrayList sCommandList = new ArrayList();
				int i = 0;
				// An all-zero slot ends the list, which is why the writer zero-fills its buffer.
				while (Marshal.ReadByte(pMapFile, i * 255) != 0)
				{
					StringBuilder sCommand = new StringBuilder();
					byte e;
					int j = 0;
					while((e = Marshal.ReadByte(pMapFile, (i * 255) + j)) != 0 && j < 255)
					{
						sCommand.Append((char)e);
						j++;
					}
					i++;
					sCommandList.Add(sCommand.ToString());
				}
				Win32.UnmapViewOfFile(pMapFile);
				Win32.CloseHandle(hMapFile);

				// Reusing ProcessParameters means "/NEW" and "-calc" work from a second launch
				// too.
				ProcessParameters((string[])sCommandList.ToArray(typeof(string)));

			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}

		/// <summary>
		/// Loads two bitmap strips from embedded resources. The first is split into 24x24 toolbar
		/// images and the second into 16x16 menu images.
		/// </summary>
		private void LoadIconImages()
		{
			System.Reflection.Assembly a = System.Reflection.Assembly.GetAssembly(this.GetType());

			Stream myStream=a.GetManifestResourceStream("TImeSpan.strip1.bmp");
			Bitmap image=new Bitmap(myStream);
			// The top-left pixel's colour is treated as the transparent colour for the whole
			// strip.
			image.MakeTransparent(image.GetPixel(0,0));
			// AddStrip cuts the bitmap into images of the list's ImageSize, left to right, so
			// strip position equals image index.
			_toolbarImages.Images.AddStrip(image);

			myStream=a.GetManifestResourceStream("TImeSpan.strip2.bmp");
			image=new Bitmap(myStream);
			image.MakeTransparent(image.GetPixel(0,0));
			_menuImages.Images.AddStrip(image);

		}

		/// <summary>
		/// Rebuilds the combo from the given child's categories, in list order, followed by
		/// "&lt;All...&gt;". It then selects either the last entry or the child's current category.
		/// For example, categories A and B give items A, B, &lt;All...&gt;, and show-all selects
		/// index 2. It does nothing when the guard is up or the child is null.
		/// </summary>
		public void Update_CategoryList(ChildWindow childWindow)
		{
			if(block_categoryChange == true)
				return;
			if(childWindow == null)
				return;

			// First delete any existing items
			_cmbCategoryList.Items.Clear();
			
			// Add in all the categories.
			for(int i=0;i<childWindow._topic.m_categoryList.Count;i++)
			{
				CCategory c = (CCategory)childWindow._topic.m_categoryList[i];
				_cmbCategoryList.Items.Add(c.m_categoryName);
			}
			// The show-all entry is always last, so its index is the item count minus one.
			_cmbCategoryList.Items.Add("<All...>");

			// Selecting an item in code raises SelectedIndexChanged; the guard keeps
			// CategoryItem_Changed from treating that as a user choice.
			block_categoryChange = true;
			if(childWindow._showAllCategories == true)
				_cmbCategoryList.SelectedIndex = _cmbCategoryList.Items.Count-1;
			else
				_cmbCategoryList.SelectedIndex = childWindow._curCategoryIDX;
			block_categoryChange = false;
		}

		/// <summary>
		/// Applies the user's combo choice to the active child. Choosing "&lt;All...&gt;" turns on
		/// show-all and keeps the stored indices. Choosing any other entry stores its index as the
		/// current category and resets the event index to 0. The child's scroll bars and view are
		/// then refreshed.
		/// </summary>
		private void CategoryItem_Changed(object sender, System.EventArgs e)
		{
			if(block_categoryChange == true)
				return;

			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			if(childWindow==null)
				return;
			// The choice is identified by its text, so show-all is recognised by the exact label
			// added in Update_CategoryList.
			string itm = ((ComboBox)sender).Items[((ComboBox)sender).SelectedIndex].ToString();
			if(itm.Equals("<All...>") == true)
			{
				childWindow._showAllCategories = true;
			}
			else
			{
				childWindow._showAllCategories = false;
				// The combo index is used directly as a category index, which relies on the list
				// order built in Update_CategoryList.
				childWindow._curCategoryIDX = ((ComboBox)sender).SelectedIndex;
				childWindow._curEventIDX = 0;
			}

			block_categoryChange = true;
			// The guard stays up while the child redraws, so a list rebuild started by that redraw
			// is ignored.
			childWindow.ResetGraphicalScrollBars();
			childWindow.UpdateActiveView();
			block_categoryChange = false;
		}
		
		/// <summary>
		/// With ShowPanels off, the status bar shows its Text directly.
		/// </summary>
		public void SetStatusBarText(string text)
		{
			_statusBar.Text = text;
		}

		protected void OnMenuSelected(MyMenuItem mc)
		{
		}

		protected void OnMenuDeselected(MyMenuItem mc)
		{
			// Clears any menu description left in the status bar when the menu closes.
			SetStatusBarText("");
		}

		/// <summary>
		/// Lets the user pick a device while holding the shared transfer mutex. The mutex is waited
		/// on for at most 5000 ms, and a busy message is shown on timeout. The chosen link is not
		/// kept. Any exception is swallowed after the mutex is released.
		/// </summary>
		private void _acSelectDevice_Execute(object sender, System.EventArgs e)
		{
			bool bInitialOwner = false;
			bool bObtainedMutex;
			// The mutex is created unowned, then waited on for up to 5 seconds. Every path out
			// closes it, and releases it once it is obtained.
			Mutex mtxTransfer = new Mutex(bInitialOwner, "TITransferMutex{F53CC0D6-7B57-4367-B3E6-90B9EF34A5FE}");
			
			// The same mutex name is used by every transfer in this class, so only one transfer
			// runs at a time across processes that use the name.
			bObtainedMutex = mtxTransfer.WaitOne(5000, true);
			if(!bObtainedMutex)
			{
				MessageBox.Show(Resource.IDS_ERR_COM_BUSY);
				mtxTransfer.Close();
				return;
			}
			
			try
			{
				TIDETECTLib.ISpy2	SrcDev;
				TIDETECTLib.ILink SrcLnk=null;
				SrcDev = new TIDETECTLib.Spy2Class();
				// This window's handle is passed as the owner for the device selection.
				SrcDev.FindDevice((int)this.Handle,out SrcLnk);
				mtxTransfer.ReleaseMutex();
				mtxTransfer.Close();

			}
			catch(Exception)
			{
				// Releases and closes the mutex even when device selection throws.
				mtxTransfer.ReleaseMutex();
				mtxTransfer.Close();
				
			}
		}
		private void _acSelectDevice_Update(object sender, System.EventArgs e)
		{
		}

		private void _acNew_Execute(object sender, System.EventArgs e)
		{
			CreateNewTopic();
		}
		
		private void _acNew_Update(object sender, System.EventArgs e)
		{		
		}
		private void _acOpen_Execute(object sender, System.EventArgs e)
		{
			OpenFile_Dlg();
		}
		private void _acOpen_Update(object sender, System.EventArgs e)
		{		
		}
		private void _acClose_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.Close();
		}
		/// <summary>
		/// Every Update handler of this form enables its action only while an MDI child is active.
		/// Each Execute handler paired with one of these calls the child without a null check.
		/// </summary>
		private void _acClose_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}

		private void _acSave_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.Save();
		}
		private void _acSave_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}

		private void _acSaveAs_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.SaveAs();
		}
		private void _acSaveAs_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}

		/// <summary>
		/// Saves every open child in MDI order. Topics not yet saved go through SaveAs. If the user
		/// cancels one SaveAs, it returns false and the remaining children are left unsaved.
		/// </summary>
		private void _acSaveAllFiles_Execute(object sender, System.EventArgs e)
		{
			Form[] children=this.MdiChildren;
			foreach(Form child in children)
			{
				// Children with a file of their own are saved in place.
				if(((ChildWindow)child).IsNewTopic==true)
				{
					if(false==((ChildWindow)child).SaveAs())
						return;
				}
				else
				{
					((ChildWindow)child).Save();
				}
			}
		}
		private void _acSaveAllFiles_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}

		private void _acImport_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.Import();
		}
		private void _acImport_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}

		private void _acPrint_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.Print_Topic();
		}
		private void _acPrint_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}

		private void _acPrintPreview_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.Print_Preview();
		}
		private void _acPrintPreview_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}

		private void _acPrintSetup_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.Print_Setup();
		}
		private void _acPageSetup_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}
		
		private void _acSendToClass_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.SendToClass();
		}
		/// <summary>
		/// Enabled only when a child is active and the public transfer flag is set; with two bools,
		/// the non-short-circuit &amp; gives the same result as &amp;&amp;.
		/// </summary>
		private void _acSendToClass_Update(object sender, System.EventArgs e)
		{				
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null & boolIfNavTransfer;
		}

		private void _acProperties_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.Show_Properties();
		}
		private void _acProperties_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}

		/// <summary>
		/// Application.Exit runs only if every child agreed to close; otherwise the program keeps
		/// running.
		/// </summary>
		private void _acExit_Execute(object sender, System.EventArgs e)
		{
			if(CloseAllOfIt())
				Application.Exit();
		}
		private void _acExit_Update(object sender, System.EventArgs e)
		{		

		}
		
		
		private void _acCopyEvent_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.CopyEvent();
		}
		private void _acCopyEvent_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}

		private void _acCopyTimeline_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.CopyTimeline();
		}
		private void _acCopyTimeline_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}

		private void _acPasteEvent_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.PasteEvent();
		}
		/// <summary>
		/// Paste is enabled only once something has been copied; each call to the getter makes a
		/// fresh copy that is then discarded.
		/// </summary>
		private void _acPasteEvent_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null && CopiedEvent != null;
		}

		private void _acPasteTimeline_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.PasteTimeline();
		}
		/// <summary>
		/// Same rule for the timeline clipboard.
		/// </summary>
		private void _acPasteTimeline_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null && CopiedCategory != null;
		}

		private void _acDeleteEvent_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.DeleteEvent();
		}
		private void _acDeleteEvent_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}

		private void _acDeleteTimeline_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.DeleteTimeline();
		}
		private void _acDeleteTimeline_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}
		
		private void _acNewEvent_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.NewEvent();
		}
		private void _acNewEvent_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}
		
		private void _acNewTimeline_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.NewTimeline();
		}
		private void _acNewTimeline_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}
		
		private void _acDateFormat_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.Show_DateFormat();
		}
		private void _acDateFormat_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}
		
		private void _acView83PlusFileSize_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.ShowFileSizeDlg();
		}
		private void _acView83PlusFileSize_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}
		
		/// <summary>
		/// Toggles the toolbar and keeps the category combo's visibility the same as the toolbar's.
		/// </summary>
		private void _acViewToolbar_Execute(object sender, System.EventArgs e)
		{
			_toolbar.Visible=!_toolbar.Visible;
			_cmbCategoryList.Visible=_toolbar.Visible;
		}
		private void _acViewToolbar_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Checked= _toolbar.Visible;
		}
		
		private void _acViewStatusBar_Execute(object sender, System.EventArgs e)
		{
			_statusBar.Visible=!_statusBar.Visible;
		}
		private void _acViewStatusBar_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Checked = _statusBar.Visible;
		}
		
		/// <summary>
		/// Starts an external helper program through the Caller class.
		/// </summary>
		private void _acDeviceExplorer_Execute(object sender, System.EventArgs e)
		{
			CreatorUtils.Caller Caller=new CreatorUtils.Caller();
			Caller.StartDevex();
		}
		private void _acDeviceExplorer_Update(object sender, System.EventArgs e)
		{		
		}
		
		/// <summary>
		/// Any failure creating or calling the COM file manager is caught and reported with a
		/// message box.
		/// </summary>
		private void _acNewTIDocument_Execute(object sender, System.EventArgs e)
		{
			try
			{
				TIFILEMANAGERLib.TIFileManager fileManager= new TIFILEMANAGERLib.TIFileManagerClass();
				fileManager.ShowNewCreatorDocDlg(0,null);
			}
			catch
			{
				MessageBox.Show("ERR_LAUNCH_TI_DOC");
			}
		}
		private void _acNewTIDocument_Update(object sender, System.EventArgs e)
		{		
		}
		
		private void _acCharMap_Execute(object sender, System.EventArgs e)
		{
			CreatorUtils.Caller Caller=new CreatorUtils.Caller();
			Caller.StartCharacterMap();
		}
		private void _acCharMap_Update(object sender, System.EventArgs e)
		{		
		}
		
		private void _acSpellCheck_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.SpellCheckTopic();
		}
		private void _acSpellCheck_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}
		
		/// <summary>
		/// Copies global settings into the options dialog and, on OK only, writes them back. Each
		/// stored string maps to a radio pair. DateFormat "MMDDYYYY" selects the month-first radio
		/// and any other value the day-first one. TimeFormat "12" selects AM/PM and anything else
		/// 24-hour. MemoryMode "FLASH" selects flash and anything else RAM. EraFormat "BC/AD"
		/// selects BC/AD and anything else BCE/CE. On OK, the fixed strings are written back, so
		/// any other stored value is replaced.
		/// </summary>
		private void _acOptions_Execute(object sender, System.EventArgs e)
		{
			OptionsDlg optionsDlg=new OptionsDlg();
			optionsDlg._authorName.Text=Config.global.AuthorName;
			optionsDlg._versionNumber.Text=Config.global.VersionMajor;
			// The radio pairs are set explicitly both ways, so exactly one of each pair starts
			// checked.
			if(Config.global.DateFormat.Equals("MMDDYYYY"))
			{
				optionsDlg._DDMMYYYYRadio.Checked=false;
				optionsDlg._MMDDYYRadio.Checked=true;
			}
			else
			{
				optionsDlg._DDMMYYYYRadio.Checked=true;
				optionsDlg._MMDDYYRadio.Checked=false;
			}
			if(Config.global.TimeFormat.Equals("12"))
			{
				optionsDlg._radioAMPM.Checked=true;
				optionsDlg._24HourRadio.Checked=false;
			}
			else
			{
				optionsDlg._radioAMPM.Checked=false;
				optionsDlg._24HourRadio.Checked=true;
			}

			if(Config.global.MemoryMode.Equals("FLASH"))
			{
				optionsDlg._radioRAM.Checked=false;
				optionsDlg._radioFlash.Checked=true;
			}
			else
			{
				optionsDlg._radioRAM.Checked=true;
				optionsDlg._radioFlash.Checked=false;
			}


			if(Config.global.EraFormat.Equals("BC/AD"))
			{
				optionsDlg._radioBCAD.Checked=true;
				optionsDlg._radioBCECE.Checked=false;
			}
			else
			{
				optionsDlg._radioBCAD.Checked=false;
				optionsDlg._radioBCECE.Checked=true;
			}

			optionsDlg._chkDisplayEra.Checked=Config.global.ShowEra;
			optionsDlg._monthCheckBox.Checked=Config.global.ShowMonth;
			optionsDlg._dayCheckBox.Checked=Config.global.ShowDay;
			optionsDlg._hourCheckBox.Checked=Config.global.ShowHour;
			optionsDlg._minuteCheckBox.Checked=Config.global.ShowMinute;
			// Year display is forced on and cannot be changed from this dialog.
			optionsDlg._yearCheckBox.Checked = true;
			optionsDlg._yearCheckBox.Enabled = false;

			optionsDlg._userDataPath.Text=Config.global.DataPath;
			

			// The era radios are enabled only if the era was shown when the dialog opened;
			// toggling the check box inside the dialog is left to the dialog itself.
			if(optionsDlg._chkDisplayEra.Checked)
			{
				optionsDlg._radioBCAD.Enabled = true;
				optionsDlg._radioBCECE.Enabled = true;
			}
			else
			{
				optionsDlg._radioBCAD.Enabled = false;
				optionsDlg._radioBCECE.Enabled = false;
			}


			// Cancel leaves every setting untouched.
			if(optionsDlg.ShowDialog()==DialogResult.OK)
			{
				Config.global.DataPath=optionsDlg._userDataPath.Text;
				// The new path is stored as an explicit override, so TempDataPath no longer falls
				// back to the global value.
				TempDataPath = Config.global.DataPath;
				Config.global.AuthorName=optionsDlg._authorName.Text;
				Config.global.VersionMajor=optionsDlg._versionNumber.Text;
				if(optionsDlg._radioBCAD.Checked)
				{
					Config.global.EraFormat="BC/AD";
				}
				else
				{
					Config.global.EraFormat="BCE/CE";
				}

				if(optionsDlg._MMDDYYRadio.Checked)
				{
					Config.global.DateFormat="MMDDYYYY";
				}
				else
				{
					Config.global.DateFormat="DDMMYYYY";
				}

				if(!optionsDlg._24HourRadio.Checked)
				{
					Config.global.TimeFormat="12";
				}
				else
				{
					Config.global.TimeFormat="24";
				}
				Config.global.ShowEra=optionsDlg._chkDisplayEra.Checked;
				Config.global.ShowMonth=optionsDlg._monthCheckBox.Checked;
				Config.global.ShowDay=optionsDlg._dayCheckBox.Checked;
				Config.global.ShowHour=optionsDlg._hourCheckBox.Checked;
				Config.global.ShowMinute=optionsDlg._minuteCheckBox.Checked;

				if(optionsDlg._radioRAM.Checked)
				{
					Config.global.MemoryMode = "RAM";
				}
				else
				{
					Config.global.MemoryMode = "FLASH";
				}
			}
		}
		private void _acOptions_Update(object sender, System.EventArgs e)
		{		
		}
		
		private void _acSendTopic_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.SendToDevice();
		}
		private void _acSendTopic_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}
		private void _acExportTimeline_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.Export();
		}
		private void _acExportTimeline_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}
		
		
		private void _acMerge_Execute(object sender, System.EventArgs e)
		{
			ChildWindow childWindow=(ChildWindow)this.ActiveMdiChild;
			childWindow.Merge();
		}
		private void _acMerge_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}
		
		/// <summary>
		/// Sends the application file to a detected device while holding the shared transfer mutex.
		/// _busy stays true for the whole run so CloseAllOfIt refuses to close. The device product
		/// name must start with one of two accepted model prefixes. Every exit path releases the
		/// mutex, closes it and clears _busy.
		/// </summary>
		private void _acSendTimespanApp_Execute(object sender, System.EventArgs e)
		{
			bool bInitialOwner = false;
			bool bObtainedMutex;
			string strCalcName = "";
			// Raised before the mutex wait, so the frame cannot close even while this handler is
			// waiting.
			_busy=true;
			TIDETECTLib.ILink DevLink;
			Mutex mtxTransfer = new Mutex(bInitialOwner, "TITransferMutex{F53CC0D6-7B57-4367-B3E6-90B9EF34A5FE}");
			
			// Waits at most 5000 ms for the shared transfer mutex and gives up with a busy
			// message.
			bObtainedMutex = mtxTransfer.WaitOne(5000, true);
			if(!bObtainedMutex)
			{
				MessageBox.Show(Resource.IDS_ERR_COM_BUSY);
				mtxTransfer.Close();
				_busy=false;
				return;
			}
			try
			{
				
				// DetectCalc returns null, after showing its own message, when no device is
				// selected or detection fails.
				DevLink=DetectCalc(out strCalcName);
				
				if(DevLink == null)
				{
					mtxTransfer.ReleaseMutex();
					mtxTransfer.Close();
					_busy=false;
					return;
				}
				else if(!strCalcName.StartsWith("TI-83P") && !strCalcName.StartsWith("TI-84"))
				{
					// A device whose product name fails the prefix check is rejected with a
					// message before any transfer.
					MessageBox.Show(Resource.IDS_SEND_FAILED_CALC,Resource.IDS_APP_TITLE);
					mtxTransfer.ReleaseMutex();
					mtxTransfer.Close();
					_busy=false;
					return;
				}
				
			}
			catch(Exception )
			{		
				mtxTransfer.ReleaseMutex();
				mtxTransfer.Close();
				_busy=false;
				return;
			}
			// The transfer objects are built only after a suitable device is confirmed.
			TITRANSFERLib.TIDataTransferClass tiDataTransfer = new TITRANSFERLib.TIDataTransferClass();
			TIVARLib.TIVar varGroup = new TIVARLib.TIVarClass();
			varGroup.SetType(TIVARLib.ti_data_types.VarType_Program);
			// The file is taken from the install folder and sent as a single program-type variable
			// with a fixed name.
			string filename = Config.GetInstallPath()+"\\TImeSpan.8xk";
			varGroup.SetFile(filename);
			varGroup.SetName("TImeSpan");
			TITRANSFERLib.IVar Var = (TITRANSFERLib.IVar)varGroup;
			TITRANSFERLib.IVar[] VarArray = new TITRANSFERLib.IVar[1];
			VarArray[0] = Var;
			try
			{
				// A transfer error is shown to the user, and the cleanup below still runs.
				tiDataTransfer.FileToCalc((TITRANSFERLib.ILink)DevLink,VarArray,1);
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message, Resource.IDS_APP_TITLE);
			}

			// Normal-path cleanup that matches the early returns above.
			mtxTransfer.ReleaseMutex();
			mtxTransfer.Close();
			_busy=false;
		}
		private void _acSendTimespanApp_Update(object sender, System.EventArgs e)
		{		
		}

		/// <summary>
		/// Cascade, tile and arrange-icons use the built-in MDI layouts.
		/// </summary>
		private void _acCascade_Execute(object sender, System.EventArgs e)
		{
			LayoutMdi(MdiLayout.Cascade);
		}
		private void _acCascade_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}

		private void _acTile_Execute(object sender, System.EventArgs e)
		{
			LayoutMdi(MdiLayout.TileHorizontal);
		}
		private void _acTile_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}

		private void _acArrangeIcons_Execute(object sender, System.EventArgs e)
		{
			LayoutMdi(MdiLayout.ArrangeIcons);
		}
		private void _acArrangeIcons_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}
		private void _acCloseAll_Execute(object sender, System.EventArgs e)
		{
			CloseAllOfIt();
		}
		private void _acCloseAll_Update(object sender, System.EventArgs e)
		{		
			((TI.Utils.Action)sender).Enabled = ((ChildWindow)this.ActiveMdiChild)!=null;
		}

		/// <summary>
		/// Opens the help file in the HTML Help viewer found in the parent of the system folder.
		/// The help file is expected next to the executable.
		/// </summary>
		private void _acHelpContents_Execute(object sender, System.EventArgs e)
		{
			string filename = System.Environment.SystemDirectory;
			
			int IndexOfSep=0;
			// Takes the system folder's parent, with or without a trailing backslash. For example,
			// "C:\Windows\System32" has its last backslash at index 10, so it becomes
			// "C:\Windows\hh.exe". "C:\Windows\System32\" ends in a backslash, so the previous one
			// is used instead.
			if((IndexOfSep = filename.LastIndexOf('\\')) == (filename.Length - 1))
			{
				filename = filename.Substring(0,(filename.LastIndexOf('\\',IndexOfSep-1)+1))+"hh.exe";
			}
			else
			{
				filename = filename.Substring(0,(IndexOfSep+1))+"hh.exe";
			}

			string parameters;
			//get the full path
			string fullpath = System.Reflection.Assembly.GetExecutingAssembly().Location; //this is the full path to the exe
			// Keeps the trailing backslash so the help file name can be appended directly.
			fullpath = fullpath.Substring(0,fullpath.LastIndexOf("\\")+1); //this is the full path without the exe
			parameters = fullpath+"TImeSpan Creator 1_1 Help.chm";

			const int SW_SHOWNORMAL=1;
			// SW_SHOWNORMAL is the standard show-window value 1.
			TI.Utils.Win32.ShellExecute(0, "open",filename, parameters, "", SW_SHOWNORMAL);
		}
		private void _acHelpContents_Update(object sender, System.EventArgs e)
		{		
		}



		private void _acAbout_Execute(object sender, System.EventArgs e)
		{
			_frmAbout AboutDlg=new _frmAbout();
			AboutDlg.ShowDialog();
		}
		private void _acAbout_Update(object sender, System.EventArgs e)
		{		
		}


		/// <summary>
		/// Stores the last normal-state bounds and the maximized flag, which onLoad reads back on
		/// the next start.
		/// </summary>
		private void FrmMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Config.global.FrmMainMaximized = WindowState == FormWindowState.Maximized;
			Config.global.FrmMainLeft = _windowRect.Left;
			Config.global.FrmMainTop = _windowRect.Top;
			Config.global.FrmMainWidth = _windowRect.Width;
			Config.global.FrmMainHeight = _windowRect.Height;
		}
		
		/// <summary>
		/// Resize and Move both record bounds only in Normal state, so maximizing or minimizing
		/// never overwrites the restore size.
		/// </summary>
		private void FrmMain_Resize(object sender, System.EventArgs e)
		{
			if (WindowState == FormWindowState.Normal)
			{
				_windowRect = this.Bounds;
			}
		}

		private void FrmMain_Move(object sender, System.EventArgs e)
		{
			if (WindowState == FormWindowState.Normal)
			{
				_windowRect = this.Bounds;
			}
		}
		
		/// <summary>
		/// Asks for topic properties, pre-filled with the configured author, version and today's
		/// date. On OK it creates a child holding one category named "Untitled" with one
		/// placeholder event. On Cancel nothing is created.
		/// </summary>
		private void CreateNewTopic()
		{
			TopicProperties topicPropertiesDlg=new TopicProperties();

			topicPropertiesDlg.Owner = this;
			topicPropertiesDlg._createdBy.Text = Config.global.AuthorName;
			topicPropertiesDlg._versionNumber.Text = Config.global.VersionMajor;
			topicPropertiesDlg.Tag = this;

			// Finds the window by its caption and brings it forward so the dialog is not hidden
			// behind other programs.
			IntPtr window = Win32.FindWindow(null,"TImeSpan Creator");
			Win32.BringWindowToTop(window);
			Win32.SetForegroundWindow(window);

			// The dialog's date fields start at today.
			DateTime dtNow = System.DateTime.Now;

			topicPropertiesDlg._day.Text = dtNow.Day.ToString();
			topicPropertiesDlg._month.Text = dtNow.Month.ToString();
			topicPropertiesDlg._year.Text = dtNow.Year.ToString();

			// Each date field of the placeholder event uses the current time when the topic
			// displays that part; otherwise the part keeps its default and is marked hidden.
			if(topicPropertiesDlg.ShowDialog()==DialogResult.OK)
			{
				ChildWindow childWindow=new ChildWindow();
				childWindow.MdiParent=this;
				CTIEvent evnt=new CTIEvent();
				evnt.m_eventName="Event Name";
				evnt.m_eventDescription="";
				DateTime date=System.DateTime.Now;
				// Defaults used only for parts the topic does not show: month 1, day 1, 01:00,
				// year 2003.
				evnt.m_eventDate.month=1;
				evnt.m_eventDate.day=1;
				evnt.m_eventDate.hour=1;
				evnt.m_eventDate.minute=0;
				evnt.m_eventDate.floatYear=2003;

				childWindow._topic.m_showMonth=Config.global.ShowMonth;
				childWindow._topic.m_showDay=Config.global.ShowDay;
				childWindow._topic.m_showMinute=Config.global.ShowMinute;
				childWindow._topic.m_showHour=Config.global.ShowHour;

				childWindow._topic.m_author=Config.global.AuthorName;
				childWindow._topic.m_versionMajor=Config.global.VersionMajor;
				
				if(Config.global.EraFormat.Equals("BC/AD"))
				{
					childWindow._topic.m_showBCAD=true;
					childWindow._topic.m_showBCECE=false;
				}
				else
				{
					childWindow._topic.m_showBCAD=false;
					childWindow._topic.m_showBCECE=true;
				}

				if(Config.global.TimeFormat.Equals("12"))
				{
					childWindow._topic.m_showAMPM=true;
					childWindow._topic.m_24HourMode=false;
				}
				else
				{
					childWindow._topic.m_showAMPM=false;
					childWindow._topic.m_24HourMode=true;
				}

				if(Config.global.DateFormat.Equals("MMDDYYYY"))
				{
					childWindow._topic.m_DDMMYYYYMode=false;
				}
				else
				{
					childWindow._topic.m_DDMMYYYYMode=true;
				}

				
				

				// Date parts are filled from the topic's display flags set just above, which come
				// from the global settings.
				if(childWindow._topic.m_showMonth)
				{
					evnt.m_eventDate.month=(byte)date.Month;
				}
				else
				{
					evnt.m_eventDate.showMonth=false;
				}

				if(childWindow._topic.m_showDay)
				{
					evnt.m_eventDate.day=(byte)date.Day;
				}
				else
				{
					evnt.m_eventDate.showDay=false;
				}

				if(childWindow._topic.m_showHour)
				{
					evnt.m_eventDate.hour= (byte)date.Hour;
				}
				else
				{
					evnt.m_eventDate.showHour=false;
				}

				if(childWindow._topic.m_showMinute)
				{
					evnt.m_eventDate.minute=(byte)date.Minute;
				}
				else
				{
					evnt.m_eventDate.showMinute=false;
				}

				// The placeholder event uses the BC/AD era form with neither large-year flag,
				// whatever era format the topic displays.
				evnt.m_eventDate.ADBC=true;
				evnt.m_eventDate.BCECE=false;
				evnt.m_eventDate.million=false;
				evnt.m_eventDate.billion=false;
				
				// The new topic starts with exactly one category holding exactly one event.
				CCategory category=new CCategory();
				category.m_categoryName="Untitled";
				category.m_eventList.Add(evnt);
				childWindow._topic.m_categoryList.Add(category);



				// The dialog's author and version replace the configured values written a few
				// lines earlier.
				childWindow._topic.m_author = topicPropertiesDlg._createdBy.Text;
				childWindow._topic.m_versionMajor = topicPropertiesDlg._versionNumber.Text;
				// Convert.ToInt32 throws FormatException if a date field does not hold an integer.
				childWindow._topic.day =  System.Convert.ToInt32(topicPropertiesDlg._day.Text); 
				childWindow._topic.month = System.Convert.ToInt32(topicPropertiesDlg._month.Text);
				childWindow._topic.year =  System.Convert.ToInt32(topicPropertiesDlg._year.Text);
				childWindow._curCategoryName = category.m_categoryName;
				childWindow._curEventName = "Event Name";
				childWindow._topic.m_titleName =topicPropertiesDlg._topicName.Text;
				childWindow.Text=topicPropertiesDlg._topicName.Text;
				childWindow._isModified = true;
				// The path is a placeholder built from the topic name; the topic is marked
				// modified and new so it is not treated as an existing file.
				childWindow.PathName = "\\MyTIData\\"+topicPropertiesDlg._topicName.Text+".tsd";
				childWindow._newTopic=true;
				childWindow.Show();
				_cmbCategoryList.Enabled=true;
			}
		}

		/// <summary>
		/// Keeps one Window-menu item per MDI child from index 2 onward, after Cascade and the
		/// separator. Each pass builds fresh items and compares their text and check state with the
		/// item at i+2. When they differ, the new item is inserted in front of the old one. The
		/// trailing loop then trims everything past the last child.
		/// </summary>
		private void RefreshWindowList()
		{
			// The separator shows only when at least one child exists.
			if(MdiChildren.Length > 0)
				_mnuSep11.Visible = true;
			else
				_mnuSep11.Visible = false;

			int i=0;
			for(i=0;i<MdiChildren.Length;i++)
			{
				ChildWindow childWindow=(ChildWindow)MdiChildren[i];
				// The numbered prefix gives each child a keyboard mnemonic, for example "&1
				// Topic".
				MyMenuItem mc=new MyMenuItem("&"+(i+1).ToString()+" "+childWindow.Text);
				mc.Description=childWindow.Text;
				mc.Click += new EventHandler(WindowList_Click);
				if(childWindow == ActiveMdiChild)
				{
					mc.Checked = true;
				}
				else
				{
					mc.Checked = false;
				}
				mc.Tag=childWindow;
				// Appends when the menu has no item at this position yet.
				if(_mnuWindow.MenuItems.Count<=(2+i))
				{
					_mnuWindow.MenuItems.Add(mc);
					_menuChanged=true;
				}
				else if(mc.Text!=_mnuWindow.MenuItems[i+2].Text  || mc.Checked!=_mnuWindow.MenuItems[i+2].Checked )
				{
					// For example, [Cascade, sep, "&1 A", "&2 B"] with child 1 renamed to C
					// becomes [Cascade, sep, "&1 C", "&2 B", "&1 A", "&2 B"] after the loop. The
					// trailing loop then removes the last two items.
					_mnuWindow.MenuItems.Add((i+2),mc);
					_menuChanged=true;
				}
			}
			// Removes from the end down to index i+2, so exactly as many child items remain as
			// there are children.
			for(int j=_mnuWindow.MenuItems.Count;j>(i+2);j--)
			{
				_mnuWindow.MenuItems.RemoveAt(j-1);
				_menuChanged=true;
			}
			
		}
		/// <summary>
		/// Unchecks every Window item whose Tag is a child; the loop stops before index 0.
		/// </summary>
		private void ClearWindowListChecks()
		{
			int j;
			// Walks backwards, although only checks change here.
			for (j = _mnuWindow.MenuItems.Count - 1; j > 0; j--)
			{
				MyMenuItem mc = (MyMenuItem)_mnuWindow.MenuItems[j];
				if(mc.Tag is ChildWindow)
				{
					mc.Checked = false;
				}
			}

		}
		/// <summary>
		/// Checks the clicked item alone and activates the child stored in its Tag.
		/// </summary>
		private void WindowList_Click(object sender, EventArgs args)
		{
			ClearWindowListChecks();
			MyMenuItem mc = (MyMenuItem)sender;
			mc.Checked = true;

			((ChildWindow)mc.Tag).Activate();
		}
		/// <summary>
		/// Removes every child item and hides the separator.
		/// </summary>
		private void ClearWindowList()
		{
			int j;
			// Walking from the end keeps lower indices valid while items are removed.
			for (j = _mnuWindow.MenuItems.Count - 1; j > 0; j--)
			{
				MyMenuItem mc = (MyMenuItem)_mnuWindow.MenuItems[j];
				if(mc.Tag is ChildWindow)
				{
					_mnuWindow.MenuItems.RemoveAt(j);
				}
			}
			_mnuSep11.Visible = false;
		}
		/// <summary>
		/// MRU items are recognised by a string Tag starting with "MRU", which covers both the
		/// block separator (Tag "MRU") and each entry (Tag "MRU &lt;path&gt;").
		/// </summary>
		private void ClearMRU()
		{
			// remove every MRU entry from the file menu
			int j;
			// Backwards so that RemoveAt does not shift items not yet visited.
			for (j = _mnuFile.MenuItems.Count - 1; j > 0; j--)
			{
				MyMenuItem mc = (MyMenuItem)_mnuFile.MenuItems[j];
				if(mc.Tag is string && ((string)mc.Tag).StartsWith("MRU"))
				{
					_mnuFile.MenuItems.RemoveAt(j);
				}
			}

		}


		/// <summary>
		/// Removes the first case-insensitive match of the name from the recent list, then clears
		/// the whole MRU block from the menu.
		/// </summary>
		private void RemoveMRU(string filename)
		{
			for(int i=0;i<Config.global.MRU.Count;i++)
			{
				// A missing file is removed however its case was stored.
				if(Config.global.MRU[i].ToLower() == filename.ToLower())
				{
		            Config.global.MRU.RemoveAt(i);
					// The next idle pass builds the shorter block again.
					ClearMRU();
					return;
				}
			}
		}

		/// <summary>
		/// False after the first RefreshMRU; before that, an outdated item at a slot is never
		/// removed, only inserted in front of.
		/// </summary>
		private static bool bFirstTime=true;
		/// <summary>
		/// Keeps the MRU block just above the separator before Exit in line with Config.global.MRU.
		/// It adds a separator tagged "MRU" when no block exists, then places "&amp;1. path",
		/// "&amp;2. path" and so on after it. Sets _menuChanged when it inserts. Shrinking the
		/// block relies on ClearMRU.
		/// </summary>
		private void RefreshMRU()
		{
			// index of the item above the separator before Exit
			int indexOfMRUFiles=_mnuFile.MenuItems.Count-2;

			// MRU items are numbered from one
			int MRUIDX=1;

			// The item just above the Exit separator is either Properties or the last entry of an
			// existing block; its Tag decides whether a new separator is needed.
			MyMenuItem tMC=(MyMenuItem)_mnuFile.MenuItems[indexOfMRUFiles-1];
			string compareTag=(string)tMC.Tag;

			MyMenuItem MRUSeparator;
			// For example, with one recent file "x.tsd" and no block, the separator goes before
			// the Exit separator. The entry then lands after it, giving Properties, MRU separator,
			// "&1. x.tsd", Exit separator, Exit.
			if(Config.global.MRU.Count > 0 && (compareTag==null || compareTag.StartsWith("MRU")==false))
			{
				MRUSeparator=new MyMenuItem("-");
				MRUSeparator.Tag="MRU";
				_mnuFile.MenuItems.Add(indexOfMRUFiles++,MRUSeparator);
				_menuChanged=true;
			}
			else if(Config.global.MRU.Count > 0)
			{
				int i;
				// figure out what index the MRU is in
				for(i=0;i<_mnuFile.MenuItems.Count;i++)
				{
					MyMenuItem temp;
					temp = (MyMenuItem)_mnuFile.MenuItems[i];
					if(temp.Tag != null&& ((string)temp.Tag).StartsWith("MRU")  )
						break;
				}
			
				// If no MRU-tagged item is found, the target is the slot before the Exit
				// separator; otherwise entries start right after the MRU separator.
				if(i==(_mnuFile.MenuItems.Count))
				{
					// there is no mru menu
					indexOfMRUFiles=i-2;
				}
				else
				{
					// there is a mru menu someplace in the file menu
					indexOfMRUFiles=i+1;
				}
			}
			
			// Slot i of the block is at firstMRUIndex+i; indexOfMRUFiles is the insertion point
			// and only moves forward when an item is inserted.
			int firstMRUIndex = indexOfMRUFiles;
			for(int i=0;i<Config.global.MRU.Count;i++)
			{
				MyMenuItem mc=new MyMenuItem("&"+(MRUIDX++).ToString()+ ". " + (string)Config.global.MRU[i]);
				mc.Description="Opens " + (string)Config.global.MRU[i];
				// MRU_Click strips the first four characters, "MRU ", to get the path back.
				mc.Tag = "MRU " + (string)Config.global.MRU[i];
				mc.Click += new EventHandler(MRU_Click);
				tMC =(MyMenuItem)_mnuFile.MenuItems[firstMRUIndex+i];
				compareTag = (string)tMC.Tag;
				if(compareTag == null || !compareTag.Equals((string)mc.Tag))// None MRU file
				{
					_menuChanged = true;// this may cause a redraw of the menu (OwnerDraw) but it is rare 
					// After the first pass, a tagged item with the wrong tag is an outdated entry
					// and is removed before the new one goes in, keeping the block length equal to
					// the list length. A null tag means a non-MRU item such as the Exit separator,
					// which is kept.
					if(!bFirstTime && compareTag != null)
					{
						_mnuFile.MenuItems.RemoveAt(indexOfMRUFiles);
					}
					_mnuFile.MenuItems.Add(indexOfMRUFiles++,mc);
				}
			}
			// From now on, outdated entries are replaced instead of only inserted in front of.
			bFirstTime=false;
		}
		
		/// <summary>
		/// Moves the name to the front of the recent list, matching case-sensitively, or inserts it
		/// there if absent. It then drops one entry from the end if the list exceeds MaxMRU. For
		/// example, [a,b,c] with MaxMRU 3 plus d gives [d,a,b,c], then [d,a,b]. Adding b to [a,b,c]
		/// gives [b,a,c].
		/// </summary>
		public void AddMRU(string name)
		{
			// Is it already in here?
			if ( Config.global.MRU.Contains( name ) )
			{
				int i = Config.global.MRU.IndexOf( name );
				Config.global.MRU.RemoveAt( i );
				Config.global.MRU.Insert( 0, name );
			}
			else
			{
				Config.global.MRU.Insert( 0, name );
			}
	 
			// Only one entry is dropped per call, enough when the list was within the limit before
			// the insert.
			if (Config.global.MRU.Count > Config.global.MaxMRU)
			{
				Config.global.MRU.RemoveAt( Config.global.MRU.Count - 1);
			}
		}

		

		/// <summary>
		/// Opens the path stored in the clicked item's Tag.
		/// </summary>
		private void MRU_Click(object sender, EventArgs args)
		{
			MyMenuItem mc = (MyMenuItem)sender;
			// Skips the "MRU " prefix that RefreshMRU put in front of the path.
			string filename=((string)mc.Tag).Substring(4);
			Open_FileName(filename);
		}

		/// <summary>
		/// Runs on every idle pass: it clears the change flag, lets both refresh methods set it,
		/// and redraws the menu only if either changed something.
		/// </summary>
		private void OnIdle(object sender, EventArgs e)
		{
			// Must be cleared before the refresh calls, because they only ever set it.
			_menuChanged = false;
			RefreshWindowList();
		
			RefreshMRU();

			if(_menuChanged == true)// A menu has changed so redraw
			{
				// With no children, the category list is emptied and disabled; this runs only when
				// a menu change occurred, as it does when the last window's Window-menu item is
				// removed.
				if(MdiChildren.Length==0)
				{
					_cmbCategoryList.Items.Clear();
					_cmbCategoryList.Enabled=false;
				}
				else
					_cmbCategoryList.Enabled=true;
				ReDrawMenu();
			}

		}
		
		/// <summary>
		/// Closes every MDI child in order. It returns false at once if a transfer is running or
		/// any child cancels its close. It returns true when all closed.
		/// </summary>
		private bool CloseAllOfIt()
		{
			// A running transfer blocks all closing.
			if(_busy) return false;
			bool noToAll=false;
			
			Form[] children=this.MdiChildren;
			foreach(Form child in children)
			{
				((ChildWindow)child)._noToAll=false;
				((ChildWindow)child)._cancelClose=false;
				// MdiChildren is re-read each time, so _closingAll is true while other children
				// remain and false for the last one.
				if(this.MdiChildren.Length > 1)
				{
					((ChildWindow)child)._closingAll=true;
				}
				else
				{
					((ChildWindow)child)._closingAll=false;
				}
				// Once a child reports "No to all", every later child is marked unmodified before
				// its Close.
				if(noToAll==true)
				{
					((ChildWindow)child)._isModified=false;
				}
				// The child's own close logic runs inside this call and reports back through
				// _cancelClose and _noToAll.
				child.Close();
				// Children closed before a cancel stay closed; only the remaining ones stay open.
				if(((ChildWindow)child)._cancelClose==true)
				{
					return false;
				}
				if(((ChildWindow)child)._noToAll==true)
				{
					noToAll=true;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Cancels the close event while a transfer runs; otherwise closes all children.
		/// </summary>
		private void _mnuCloseApp(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(_busy) 
			{
				e.Cancel=true;
				return;
			}

			this.CloseAllOfIt();
		}
		
		/// <summary>
		/// Accepts the chosen file name unchanged, with a result of 1.
		/// </summary>
		private void OnFileOkEvent(out int intResult, ref string strFileName, out string strUpdatedFileName) 
		{
			intResult = 1;
			strUpdatedFileName = strFileName;
		}

		/// <summary>
		/// Opens a topic file in a new child and returns it, or returns null when the file is
		/// already open or cannot be loaded. A path not on disk is tried as a member of a group
		/// file and extracted to the temp folder. .tsd files are read as XML. .8xv files are
		/// checked, converted to XML through a COM component and then read. On success, the file
		/// goes to the front of the recent list and is locked.
		/// </summary>
		public ChildWindow Open_FileName(string fileName)
		{
			string sTempPath;
			ChildWindow newWindow=new ChildWindow();
			// An already open file, matched by its path or its group path, is brought forward
			// instead of opened twice.
			foreach(Form openWindow in this.MdiChildren)
			{
				if(((ChildWindow)openWindow).PathName.Equals(fileName)||(((ChildWindow)openWindow)._isGroup&&((ChildWindow)openWindow)._groupPath.Equals(fileName)))
				{
					openWindow.Activate();
					return null;
				}
			}

			// "Load" the data

			if(File.Exists(fileName)==false)
			{
				// Any failure here, or a path that is not a group, removes the path from the
				// recent list and warns that the file does not exist.
				try
				{
					TIGroupMgrLib.FileManager ti=new TIGroupMgrLib.FileManagerClass();
					string fullPath=fileName;
					// SplitPath splits the input into the group path (left in fullPath) and the
					// member name (sTempPath).
					ti.SplitPath(ref fullPath,out sTempPath);
					// For a group, the member is extracted to the temp folder and that copy is
					// opened, while the window remembers the group path.
					if(ti.get_IsGroup(fullPath)>0)
					{
						string tempFolder=Path.GetTempPath();
						ti.GetFile(fullPath,sTempPath, tempFolder);
						newWindow._isGroup=true;
						newWindow._groupPath=fullPath;
						fileName=tempFolder+sTempPath;
					}
					else
					{
						// A path that no longer exists is dropped from the recent list so it stops
						// appearing in the menu.
						RemoveMRU(fileName);
						MessageBox.Show("File does not exist.","Error",MessageBoxButtons.OK,MessageBoxIcon.Warning);
						return null;
					}
				}
				catch
				{
					RemoveMRU(fileName);
					MessageBox.Show("File does not exist.","Error",MessageBoxButtons.OK,MessageBoxIcon.Warning);
					return null;
				}
				
			}

			// For a group member this is the extracted temp copy, not the group path.
			newWindow.PathName=fileName;
			
			// Freshly opened topics start by showing all categories.
			newWindow._showAllCategories = true;
			// extension if .tsd read XML
			if(fileName.Substring(fileName.Length-4,4).ToLower().Equals(".tsd"))
			{
				System.IO.StreamReader file = null;
				try
				{
					// The file counts as a topic only if the second or third line is exactly
					// "<topic>". Running out of lines throws, and the catch reports the file as
					// corrupt.
					file = new System.IO.StreamReader(fileName);
					file.ReadLine();
					string firstLine=file.ReadLine();
					// The third line is read first because of || evaluation order, so both lines
					// are always consumed.
					if(file.ReadLine().Equals("<topic>")||firstLine.Equals("<topic>"))
					{
						file.Close();
						newWindow._topic=FileSpan.ReadTimeLineXML(fileName);
					}
					else
					{
						file.Close();
						MessageBox.Show("The file is corrupt, or not a TImeSpan file","TImeSpan");
						return null;
					}

				}
				catch
				{
					if(file != null)
						file.Close();
					MessageBox.Show("The file is corrupt, or not a TImeSpan file","TImeSpan");
					return null;
				}
			}
			else if(fileName.Substring(fileName.Length-4,4).ToLower().Equals(".8xv"))
			{
				// This is an appvar
				if(!CheckAppVar(fileName))
					return null;
				// The temp XML file exists only for the conversion and is deleted right after
				// reading.
				string xmlFileName=System.IO.Path.GetTempFileName();
				TIMESERVLib.SpanClass xmlClass=new TIMESERVLib.SpanClass();
				xmlClass.ConvertAppVarToXML(fileName,xmlFileName);
				newWindow._topic=FileSpan.ReadTimeLineXML(xmlFileName.ToString());
				// Deleted even though the topic is now in memory, so nothing else should expect
				// the XML file.
				System.IO.File.Delete(xmlFileName);
				
			}
			else
			{
				MessageBox.Show(Resource.IDS_INVALID_FILE_TYPE,"Error",MessageBoxButtons.OK,MessageBoxIcon.Warning); 
				return null;
			}
			// The window title comes from the topic's title, not the file name.
			newWindow.Text=newWindow._topic.m_titleName; 
			newWindow.MdiParent=this;
			newWindow.Show();
			_cmbCategoryList.Enabled=true;
			// For groups, the recent list records the group path, so reopening goes through the
			// group path again.
			if(newWindow._isGroup)
			{
				AddMRU(newWindow._groupPath);
			}
			else
			{
				AddMRU(fileName);
			}
			// The lock is taken on the path actually read, which for a group member is the temp
			// copy.
			newWindow.LockFile(fileName);
			if(WindowState==FormWindowState.Minimized)
				WindowState=FormWindowState.Normal;
			return newWindow;
		}
		/// <summary>
		/// Accepts the file only when the file manager identifies it as a topic appvar. For any
		/// other type, it offers to open the file in its own creator program and returns false. Any
		/// exception shows a message and also returns false.
		/// </summary>
		public static bool CheckAppVar(string strFileName)
		{
			string strVarName = "";
			try
			{
				TIFILEMANAGERLib.TIFileManager cFileManager = new TIFILEMANAGERLib.TIFileManagerClass();
				strVarName = cFileManager.IdentifyFile(strFileName);

				// The identification string must match exactly.
				if(strVarName != "TImeSpan.Topic")
				{
					string strMessage = strFileName +" is not a TImeSpan AppVar.\nWould you like to attempt to open this AppVar in its appropriate Creator?";
					if(System.Windows.Forms.MessageBox.Show(strMessage, "TImeSpan", System.Windows.Forms.MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.Yes)
					{
						cFileManager.CreatorExecute("",strFileName,"");
					}
					return false;
				}
				return true;
			}
			catch (Exception)
			{
				// A failure while showing the message still yields false.
				try
				{
					System.Windows.Forms.MessageBox.Show("The file is corrupt or not a valid TImeSpan File", "TImeSpan");
					return false;
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Shows the startup dialog with "More Files..." at index 0 followed by the recent files.
		/// List index i greater than 0 therefore equals MRU index i-1.
		/// </summary>
		private void DoStartup()
		{
			// A copy of the recent list is taken so the dialog's indices stay fixed even if
			// opening a file reorders Config.global.MRU.
			ArrayList mrulist=new ArrayList();
			mrulist.Add("More Files...");
			
			for(int i=0;i<Config.global.MRU.Count;i++)
			{
				mrulist.Add(Config.global.MRU[i]);
			}
			StartingDlg startingDlg=new StartingDlg(mrulist);
			if(startingDlg.ShowDialog()==DialogResult.OK)
			{
				if(startingDlg._radioNewTopic.Checked)
				{
					CreateNewTopic();
				}
				else if(startingDlg._listBoxFiles.SelectedIndex==0)
				{
					this.OpenFile_Dlg();
				}
				else
				{
					// Index 0 is handled above, so here the list index points straight at a recent
					// path.
					Open_FileName((string)mrulist[startingDlg._listBoxFiles.SelectedIndex]);
				}
			}
		}

		/// <summary>
		/// Shows the startup dialog on the first activation only, and only when no arguments were
		/// given.
		/// </summary>
		private void FrmMain_Activated(object sender, System.EventArgs e)
		{
			if(_bShowStartup==true)
			{
				// Cleared before DoStartup, because the dialog itself deactivates and reactivates
				// the frame.
				_bShowStartup=false;
				DoStartup();
			}
		}
		/// <summary>
		/// Returns a link to the default device or, failing that, to one the user picks. On success
		/// the product name from the last-used settings goes in strCalcName. If nothing is picked,
		/// it shows a message and returns null. Any exception returns null with an empty name.
		/// </summary>
		public TIDETECTLib.ILink DetectCalc(out string strCalcName)
		{
			try
			{
				TIDETECTLib.ISpy2 Spy;
				TIDETECTLib.ILink lnk = null;
				strCalcName="";

				Spy = new TIDETECTLib.Spy2Class();
				try
				{
					// The default device is tried first; an exception or a null link falls back to
					// the selection dialog.
					Spy.GetDefaultDevice(out lnk);
					if(lnk == null)
					{
						Spy.FindDevice((int)this.Handle,out lnk);
					}
				}
				catch(Exception )
				{
						Spy.FindDevice((int)this.Handle,out lnk);
				}

				if(lnk==null)
				{
					MessageBox.Show("Invalid selection!");
				}
				else
				{
					string product=null;
					string hardware=null;
					string os=null;

					// Only the product string is kept; callers test its text to accept or reject
					// the device.
					Spy.LastUsedSettings(out os,out hardware,out product);
					
					
					strCalcName = product;	
					
				}
				return lnk;
			}
			catch(Exception )
			{
				strCalcName="";
				return null;
			}
		}

		// CheckApplicationInstance
		// This function checks to see if another instance of TImeSpan is 
		// already running.  If there are two instances, then we will bring the
		// other instance to the foreground and return true.  Otherwise this
		// function will return false.
		public static bool CheckApplicationInstance(string strAppName)
		{
			Process[] rgpr;
			rgpr = Process.GetProcessesByName(strAppName);
			// The count includes the calling process, so two or more means another copy is
			// running.
			if(rgpr.Length >= 2)
			{
				IntPtr hWndStartingProcess = Win32.FindWindow(null,"TImeSpan Creator");
				Win32.SetForegroundWindow(hWndStartingProcess);
				return true;
			}

			return false;
		}

		/// <summary>
		/// DragOver repeats the DragEnter check on every mouse move so the drop effect stays
		/// current.
		/// </summary>
		private void FrmMain_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			_frmMain_DragEnter(sender,e);
		}

		/// <summary>
		/// Allows a drop only for Explorer file lists or device files; for anything else it sets
		/// the effect to None. The available formats are written to the console first.
		/// </summary>
		private void _frmMain_DragEnter(object sender, System.Windows.Forms.DragEventArgs drgevent)
		{	
			System.Windows.Forms.IDataObject data=drgevent.Data;
			// Lists every format offered by the drag source on the console.
			foreach(string s in data.GetFormats())
			{
				System.Console.WriteLine(s);
			}

			// Explorer file drops are checked before device files.
			if(data.GetDataPresent(DataFormats.FileDrop))
			{
				this.OnDragOverHDrop(drgevent,data);
			}
			else if(data.GetDataPresent("TIDeviceFiles"))
			{
				this.OnDragOverTIDeviceFiles(drgevent,data);
			}
			else
			{
				drgevent.Effect=DragDropEffects.None;
			}
		}

		/// <summary>
		/// Forwards the DragDrop event to the OnDragDrop override.
		/// </summary>
		private void _frmMain_DragDrop(object sender, System.Windows.Forms.DragEventArgs drgevent)
		{
			this.OnDragDrop(drgevent);	
		}

	    /// <summary>
	    /// Dispatches a drop by format, the same way _frmMain_DragEnter does.
	    /// </summary>
	    protected override void OnDragDrop(DragEventArgs drgevent)
		{
			System.Windows.Forms.IDataObject data=drgevent.Data;
			if(data.GetDataPresent(DataFormats.FileDrop))
			{
				this.OnDragDropHDrop(drgevent,data);
			}
			else if(data.GetDataPresent("TIDeviceFiles"))
			{
				this.OnDragDropTIDeviceFiles(drgevent,data);
			}
			else
			{
				drgevent.Effect=DragDropEffects.None;

			}
	    }


		/// <summary>
		/// Receives the dragged device files into the temp folder and opens each one as a new
		/// topic. It uses the list parsed during drag-over, not the data passed in. Every entry
		/// must be an app variable of the single accepted device type. The transfer runs under the
		/// shared mutex on a device whose product name contains one of two model markers.
		/// </summary>
		protected void OnDragDropTIDeviceFiles(DragEventArgs drgevent, System.Windows.Forms.IDataObject data)
		{
			// The list comes from the last OnDragOverTIDeviceFiles call; with no parsed list, the
			// drop is refused.
			ICollection icol = _lastDraggedFiles;
			if(icol == null)
			{
				drgevent.Effect = DragDropEffects.None;
				return;
			}
			// Re-checks the cached list, so one wrong entry refuses the whole drop.
			foreach(TI.Utils.ClipboardUtil.ClipboardFile fl in icol)
			{
				if(fl.Type != "APPVARIABLE")
				{
					_lastDragEffect = drgevent.Effect = DragDropEffects.None;
					return;
				}
				
				if(DeviceFileExtensions.GetDeviceTypeFromFilename(fl.Path) != DeviceType.TI83Plus)
				{
					_lastDragEffect = drgevent.Effect = DragDropEffects.None;
					return;
				}
			}

			
			// The vars and filenames arrays are filled in parallel; entry i of each describes the
			// same dragged file.
			TIVARLib.IVar[] vars = new TIVARLib.IVar[icol.Count];
			string[] filenames = new string[icol.Count];
			int i = 0;
			foreach(TI.Utils.ClipboardUtil.ClipboardFile fl in icol)
			{
				vars[i] = new TIVARLib.TIVarClass();
				if(fl.Type == "APPVARIABLE")
				{
					vars[i].SetType(TIVARLib.ti_data_types.VarType_AppVar);
				}
				else
				{
					throw new Exception("Don't know how to handle this data type");
				}
				// The device name loses its extension and any remaining dots become folder
				// separators; for example "TOPIC.8xv" gives "TOPIC", and "A.B.8xv" gives "A\B".
				string varname = fl.Path.Substring(0, fl.Path.LastIndexOf('.')).Replace('.','\\');
				vars[i].SetName(varname);
				filenames[i] = TempDirectoryPath + varname;
				// Any leftover file from an earlier receive is deleted so the transfer starts
				// clean.
				if(File.Exists(filenames[i]))
				{
					File.Delete(filenames[i]);
				}
				vars[i].SetFile(filenames[i]);
				i++;
			}

			string detectedDeviceName = "";
			bool bInitialOwner = false;
			bool bObtainedMutex;
			// The same named mutex as the other transfers, so device communication never overlaps.
			Mutex mtxTransfer = new Mutex(bInitialOwner, "TITransferMutex{F53CC0D6-7B57-4367-B3E6-90B9EF34A5FE}");
			
			bObtainedMutex = mtxTransfer.WaitOne(5000, true);
			if(!bObtainedMutex)
			{
				MessageBox.Show(Resource.IDS_ERR_COM_BUSY);
				mtxTransfer.Close();
				return;
			}

			TIDETECTLib.ILink DevLink;
			try
			{
				
				// A null link means the user picked nothing or detection failed; DetectCalc has
				// already shown its own message.
				DevLink=DetectCalc(out detectedDeviceName);
				
				if(DevLink == null)
				{
					mtxTransfer.ReleaseMutex();
					mtxTransfer.Close();
					return;
				}
			}
			catch(Exception )
			{		
				mtxTransfer.ReleaseMutex();
				mtxTransfer.Close();
				return;
			}

			// The device is accepted when its product name contains either marker anywhere, unlike
			// the prefix test in _acSendTimespanApp_Execute.
			if(detectedDeviceName.IndexOf("83P") < 0 && detectedDeviceName.IndexOf("84P") < 0)
			{
				MessageBox.Show(Resource.IDS_WRONGDEVICE_SEND,Resource.IDS_APP_TITLE);
				mtxTransfer.ReleaseMutex();
				mtxTransfer.Close();
				return;
			}

			try
			{
				// The device link and the variables are cast to the transfer library's interfaces
				// before the call.
				TITRANSFERLib.ITIDataTransfer xfer = new TITRANSFERLib.TIDataTransferClass();
				TITRANSFERLib.IVar[] xVars = new TITRANSFERLib.IVar[vars.Length];
				for(i = 0; i < vars.Length; i++)
				{
					xVars[i] = (TITRANSFERLib.IVar)vars[i];
				}
				// Receives every variable in one call.
				xfer.CalcToFile((TITRANSFERLib.ILink)DevLink,xVars,xVars.Length);
			}
			catch(System.Runtime.InteropServices.COMException)
			{
				// A COM failure during the transfer cancels the drop and releases the mutex.
				drgevent.Effect = DragDropEffects.None;
				mtxTransfer.ReleaseMutex();
				mtxTransfer.Close();
				return;
			}
			// The mutex is released before the files are opened, so opening them does not hold up
			// other transfers.
			mtxTransfer.ReleaseMutex();
			mtxTransfer.Close();

			// Each received file gets ".8xv" appended, replacing any file of that name, and is
			// then opened through Open_FileName.
			for(i = 0; i < filenames.Length; i++)
			{
				// rename files from .8xv.? to .8xv
				string name = filenames[i] + ".8xv";
				if(File.Exists(name))
				{
					File.Delete(name);
				}
				// The received file is renamed, not copied, so only the .8xv name remains.
				File.Move(filenames[i], name);
				filenames[i] = name;

				// Topics received from a device are flagged as new so they are not treated as
				// existing files.
				ChildWindow childWindow=this.Open_FileName(filenames[i]);
				if(childWindow != null)
					childWindow._newTopic = true;// because it came from a calc
			}

			// Reports a copy to the drag source only after every file was handled.
			drgevent.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// Opens dropped Explorer files only if every one ends in .8xv or .tsd, ignoring case; one
		/// wrong file refuses the whole drop.
		/// </summary>
		protected void OnDragDropHDrop(DragEventArgs drgevent, System.Windows.Forms.IDataObject data)
		{
			Array files = (Array)data.GetData(DataFormats.FileDrop);
			// check to make sure it is a valid ext
			foreach(string file in files)
			{
				string f = file.ToLower();
				// Takes the text after the last dot; a name with no dot keeps its whole name and
				// so fails the check unless the whole name is an accepted extension.
				string ext = f.Substring(f.LastIndexOf('.') + 1);
				if(ext != "8xv" && ext != "tsd")
				{
					drgevent.Effect = DragDropEffects.None;
					return;
				}
			}
			// The effect is set to None before opening, so the drag source is not told that
			// anything was copied.
			drgevent.Effect = DragDropEffects.None;
			foreach(string file in files)
			{
				Open_FileName(file);
			}
		}

		/// <summary>
		/// Same extension rule as the drop, so the cursor shows a copy only for drops that
		/// OnDragDropHDrop will accept.
		/// </summary>
		protected void OnDragOverHDrop(DragEventArgs drgevent, System.Windows.Forms.IDataObject data)
		{
			Array files = (Array)data.GetData(DataFormats.FileDrop);
			// check to make sure it is a valid ext
			foreach(string file in files)
			{
				string f = file.ToLower();
				string ext = f.Substring(f.LastIndexOf('.') + 1);
				if(ext != "8xv" && ext != "tsd")
				{
					drgevent.Effect = DragDropEffects.None;
					return;
				}
			}
			drgevent.Effect = DragDropEffects.Copy;
		}
		
		/// <summary>
		/// The payload object of the last device-file drag, compared by reference to skip
		/// re-parsing on repeated DragOver events.
		/// </summary>
		private object _lastDragData;
		/// <summary>
		/// Effect computed for that payload and reused while the same object is dragged.
		/// </summary>
		private DragDropEffects _lastDragEffect;
		/// <summary>
		/// Parsed file list for the current drag, consumed by OnDragDropTIDeviceFiles; it is set to
		/// null whenever a new payload arrives.
		/// </summary>
		private ICollection _lastDraggedFiles;
		/// <summary>
		/// Parses the device-file payload once per drag and caches both the list and the effect.
		/// The payload must be a MemoryStream whose bytes become one character each. The drag is
		/// allowed only when every entry is an app variable of the accepted device type.
		/// </summary>
		protected void OnDragOverTIDeviceFiles(DragEventArgs drgevent, System.Windows.Forms.IDataObject data)
		{
			object o = data.GetData("TIDeviceFiles");

			// The same object means its stream was already read to the end, so parsing it again
			// would see nothing; the cached effect is used instead.
			if(o == _lastDragData)
			{
				drgevent.Effect = _lastDragEffect;
				return;
			}
			_lastDraggedFiles = null;

			// A payload in any other form is refused and is not cached.
			System.IO.MemoryStream ms = o as System.IO.MemoryStream;
			if(ms == null)
			{
				drgevent.Effect = DragDropEffects.None;
				return;
			}
			_lastDragData = o;

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Each byte becomes one char, so the text is read as single-byte characters.
			while(ms.Position < ms.Length)
			{
				sb.Append((char)ms.ReadByte());
			}
			// The parsed list is cached before validation, so a refused drag still leaves a list
			// that the drop handler checks again.
			ICollection icol = TI.Utils.ClipboardUtil.ClipboardParser.ParseTIDeviceFiles(sb.ToString());
			_lastDraggedFiles = icol;

			foreach(TI.Utils.ClipboardUtil.ClipboardFile fl in icol)
			{
				if(fl.Type != "APPVARIABLE")
				{
					_lastDragEffect = drgevent.Effect = DragDropEffects.None;
					return;
				}
				
				if(DeviceFileExtensions.GetDeviceTypeFromFilename(fl.Path) != DeviceType.TI83Plus)
				{
					_lastDragEffect = drgevent.Effect = DragDropEffects.None;
					return;
				}
			}
			// The effect is cached together with the payload reference above.
			_lastDragEffect = drgevent.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// Applies custom drawing to the whole main menu with the 16x16 image list. Only the items
		/// listed below get icons.
		/// </summary>
		private void ReDrawMenu()
		{
			TIControls.TIMenuDrawer md = new TIControls.TIMenuDrawer();
			md.CustomDrawMenu(mainMenu, _menuImages);

			// These indices are strip positions in the menu image list and match the StdImageIndex
			// values set on the same actions.
			md.SetImageIndex(_mnuNew, 0);
			md.SetImageIndex(_mnuOpen, 1);
			md.SetImageIndex(_mnuSave, 2);
			md.SetImageIndex(_mnuPrint, 3);
			md.SetImageIndex(_mnuProperties, 13);

			md.SetImageIndex(_mnuCopyEvent, 9);
			md.SetImageIndex(_mnuCopyTimeline, 11);
			md.SetImageIndex(_mnuPasteEvent, 10);
			md.SetImageIndex(_mnuPasteTimeline, 12);
			
			md.SetImageIndex(_mnuDeleteEvent, 8);

			md.SetImageIndex(_mnuDeviceExplorer, 6);
			md.SetImageIndex(_mnuCharMap, 5);
			md.SetImageIndex(_mnuSpellCheck, 4);
			md.SetImageIndex(_mnuSendTopic, 7);

		}
	}
}
