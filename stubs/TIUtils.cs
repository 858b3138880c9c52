// Stand-in for TI.Utils, the maker's utility library that TI Connect ships: the recent-file list,
// actions bound to menu items and toolbar buttons, the window list, ShellExecute and the parser of
// the device explorer's drag data. Written from the calls the program makes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace TI.Utils
{
	public delegate void ChangeNotificationDelegate();

	/// <summary>
	/// A list of strings that calls its delegate whenever its contents change.
	/// </summary>
	public class StringList : IEnumerable<string>
	{
		private List<string> _items = new List<string>();
		private ChangeNotificationDelegate _changed;

		public StringList()
		{
		}

		public StringList(ChangeNotificationDelegate changed)
		{
			_changed = changed;
		}

		public int Count
		{
			get { return _items.Count; }
		}

		public string this[int index]
		{
			get { return _items[index]; }
			set { _items[index] = value; Changed(); }
		}

		public bool Contains(string s)
		{
			return _items.Contains(s);
		}

		public int IndexOf(string s)
		{
			return _items.IndexOf(s);
		}

		public void Add(string s)
		{
			_items.Add(s);
			Changed();
		}

		public void Insert(int index, string s)
		{
			_items.Insert(index, s);
			Changed();
		}

		public void RemoveAt(int index)
		{
			_items.RemoveAt(index);
			Changed();
		}

		public IEnumerator<string> GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return _items.GetEnumerator();
		}

		private void Changed()
		{
			if (_changed != null)
				_changed();
		}
	}

	/// <summary>
	/// A command shown by menu items and toolbar buttons. Execute runs it; Update, raised while
	/// the program is idle, lets its owner set Enabled and Checked, which reach the bound items.
	/// </summary>
	public class Action : Component
	{
		private bool _checked;
		private bool _enabled = true;
		private bool _visible = true;
		private string _text = "";
		private string _hint = "";
		private string _description = "";
		private Shortcut _shortcut = Shortcut.None;
		private int _tbImageIndex = -1;
		internal ArrayList _targets = new ArrayList();
		internal ActionList _list;

		public event EventHandler Execute;
		public event EventHandler Update;

		public Action(IContainer container)
		{
			container.Add(this);
		}

		public bool Checked { get { return _checked; } set { _checked = value; Apply(); } }
		public bool Enabled { get { return _enabled; } set { _enabled = value; Apply(); } }
		public bool Visible { get { return _visible; } set { _visible = value; Apply(); } }
		public string Text { get { return _text; } set { _text = value; Apply(); } }
		public string Hint { get { return _hint; } set { _hint = value; Apply(); } }
		public string Description { get { return _description; } set { _description = value; Apply(); } }
		public Shortcut Shortcut { get { return _shortcut; } set { _shortcut = value; Apply(); } }
		public int StdImageIndex { get; set; }
		public int TBImageIndex { get { return _tbImageIndex; } set { _tbImageIndex = value; Apply(); } }
		public object Tag { get; set; }

		public void DoExecute()
		{
			if (_enabled && Execute != null)
				Execute(this, EventArgs.Empty);
		}

		public void DoUpdate()
		{
			if (Update != null)
				Update(this, EventArgs.Empty);
		}

		internal void Apply()
		{
			foreach (object target in _targets)
			{
				MenuItem item = target as MenuItem;
				if (item != null)
				{
					// A menu item changed by hand is only touched where the action differs, so a
					// text given to the item after binding stays.
					if (item.Enabled != _enabled) item.Enabled = _enabled;
					if (item.Checked != _checked) item.Checked = _checked;
					if (item.Visible != _visible) item.Visible = _visible;
					if (item.Text == "" && _text != "") item.Text = _text;
					if (item.Shortcut == Shortcut.None && _shortcut != Shortcut.None) item.Shortcut = _shortcut;
					MyMenuItem my = item as MyMenuItem;
					if (my != null && my.Description == "") my.Description = _description;
					continue;
				}
				ToolBarButton button = (ToolBarButton)target;
				if (button.Enabled != _enabled) button.Enabled = _enabled;
				if (button.Pushed != _checked) button.Pushed = _checked;
				if (button.Visible != _visible) button.Visible = _visible;
				if (_hint != "" && button.ToolTipText != _hint) button.ToolTipText = _hint;
				if (_tbImageIndex >= 0 && button.ImageIndex != _tbImageIndex) button.ImageIndex = _tbImageIndex;
				string text = (_list != null && _list.ShowTextOnToolBar) ? _text.Replace("&", "") : "";
				if (button.Text != text) button.Text = text;
			}
		}
	}

	/// <summary>
	/// Holds the actions of a form and binds them to its menu items and toolbar buttons.
	/// </summary>
	public class ActionList : Component
	{
		private List<Action> _actions = new List<Action>();
		private ArrayList _bound = new ArrayList();
		private bool _showTextOnToolBar = true;

		public ActionList(IContainer container)
		{
			container.Add(this);
		}

		public List<Action> Actions { get { return _actions; } }
		public ImageList StdImageList { get; set; }
		public ImageList TBImageList { get; set; }
		public object Tag { get; set; }

		public bool ShowTextOnToolBar
		{
			get { return _showTextOnToolBar; }
			set
			{
				_showTextOnToolBar = value;
				foreach (Action a in _bound)
					a.Apply();
			}
		}

		public void SetAction(ToolBarButton button, Action action)
		{
			Bind(button, action);
		}

		public void SetAction(MenuItem item, Action action)
		{
			Bind(item, action);
			item.Click += delegate { action.DoExecute(); };
		}

		private void Bind(object target, Action action)
		{
			action._targets.Add(target);
			action._list = this;
			if (!_bound.Contains(action))
				_bound.Add(action);
			action.Apply();
		}

		/// <summary>
		/// Hooks the form's toolbars to the bound actions and runs every action's Update while the
		/// program is idle.
		/// </summary>
		public void AssignTo(Form form, MainMenu menu)
		{
			foreach (Control c in form.Controls)
			{
				ToolBar toolBar = c as ToolBar;
				if (toolBar != null)
					toolBar.ButtonClick += new ToolBarButtonClickEventHandler(ToolBar_ButtonClick);
			}
			Application.Idle += new EventHandler(Application_Idle);
			form.Disposed += delegate { Application.Idle -= new EventHandler(Application_Idle); };
		}

		private void ToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
		{
			foreach (Action a in _bound)
				if (a._targets.Contains(e.Button))
					a.DoExecute();
		}

		private void Application_Idle(object sender, EventArgs e)
		{
			foreach (Action a in _bound)
				a.DoUpdate();
		}
	}

	/// <summary>
	/// A menu item with a status-bar description.
	/// </summary>
	public class MyMenuItem : MenuItem
	{
		private string _description = "";

		public MyMenuItem()
		{
		}

		public MyMenuItem(string text) : base(text)
		{
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}
	}

	public class WindowList
	{
		/// <summary>
		/// Adds a top-level menu with the given text at the given position (or last) that lists
		/// the open MDI child windows.
		/// </summary>
		public static void AddWindowList(MainMenu menu, int position, string text)
		{
			MyMenuItem item = new MyMenuItem(text);
			item.MdiList = true;
			if (position > menu.MenuItems.Count)
				position = menu.MenuItems.Count;
			menu.MenuItems.Add(position, item);
		}
	}

	public class Win32
	{
		/// <summary>
		/// Starts the program with the parameters. Returns above 32 on success, or the Windows
		/// error code: 2 when the program cannot be found.
		/// </summary>
		public static int ShellExecute(int hwnd, string verb, string file, string parameters, string dir, int show)
		{
			if (string.IsNullOrEmpty(file) || !File.Exists(file))
				return 2;
			try
			{
				ProcessStartInfo info = new ProcessStartInfo(file, parameters);
				info.UseShellExecute = false;
				if (!string.IsNullOrEmpty(dir))
					info.WorkingDirectory = dir;
				Process.Start(info);
				return 33;
			}
			catch (Exception)
			{
				return 2;
			}
		}
	}

	public class ClipboardUtil
	{
		public class ClipboardFile
		{
			public string Type;
			public string Path;
		}

		/// <summary>
		/// The "TIDeviceFiles" drag data of the device explorer, taken here as plain text: one file
		/// a line, its type, a tab, and its path on the device ("APPVARIABLE\tROME.8xv").
		/// </summary>
		public class ClipboardParser
		{
			public static ICollection ParseTIDeviceFiles(string data)
			{
				ArrayList files = new ArrayList();
				foreach (string line in data.Split(new char[] { '\r', '\n', '\0' }, StringSplitOptions.RemoveEmptyEntries))
				{
					string[] fields = line.Split('\t');
					if (fields.Length < 2)
						continue;
					ClipboardFile file = new ClipboardFile();
					file.Type = fields[0].Trim();
					file.Path = fields[1].Trim();
					files.Add(file);
				}
				return files;
			}
		}
	}
}
