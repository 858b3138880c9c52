using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using TI.Utils;
using Microsoft.Win32;


namespace TImeSpan
{
// ------------------------------------------------------------------------------------

[Serializable]
public class Config
{
  //--- class data ---//
  public static Config global;
  /// <summary>
  /// The settings file kept in TI Connect's user data folder.
  /// </summary>
  public const string IniFileName = "TImeSpan.cfg";


  //--- class constructor ---//
  static Config()
  {
    // Load runs with auto-persist off, so the deserializer's property setters fill the object
    // without writing the file back mid-read; turning it on only afterwards means later changes
    // save.
    global = Config.Load();
    global._autoPersist = true;
  }

  /// <summary>
  /// Walks the key chain one level at a time and returns "c:\\" as soon as any key is absent, and
  /// when the last key has no default value.
  /// </summary>
  public static string GetUserDataPath()
  {
    RegistryKey LocalMachine = Registry.LocalMachine;
    RegistryKey Software = LocalMachine.OpenSubKey( "Software" );
    if( Software == null )
      return( "c:\\" );

    RegistryKey TI = Software.OpenSubKey( "CalteZa" );
    if( TI == null )
      return( "c:\\" );

    RegistryKey Connect = TI.OpenSubKey( "TI Connect" );
    if( Connect == null )
      return( "c:\\" );

    RegistryKey Default = Connect.OpenSubKey( "Default Directory" );
    if( Default == null )
      return( "c:\\" );

    RegistryKey Data = Default.OpenSubKey( "UserDatapath" );
    if( Data == null )
      return( "c:\\" );

    return( Data.GetValue( "", "c:\\" ).ToString() );
  }

  /// <summary>
  /// Same fallback to "c:\\" as GetUserDataPath when any key in the chain or the value is absent.
  /// </summary>
  public static string GetInstallPath()
  {
    RegistryKey LocalMachine = Registry.LocalMachine;
    RegistryKey Software = LocalMachine.OpenSubKey( "Software" );
    if( Software == null )
      return( "c:\\" );

    RegistryKey TI = Software.OpenSubKey( "CalteZa" );
    if( TI == null )
      return( "c:\\" );

    RegistryKey TImeSpan = TI.OpenSubKey( "TImeSpan" );
    if( TImeSpan == null )
      return( "c:\\" );

    return( TImeSpan.GetValue( "Installation Directory", "c:\\" ).ToString() );
  }


  //--- instance data ---//
  bool _autoPersist = false;
  string _path = null;

  int _maxMRU = 6;
  StringList _mru;

  int _frmMainLeft     = 0;
  int _frmMainTop      = 0;
  int _frmMainWidth    = 640;
  int _frmMainHeight   = 480;
  bool _frmMainMaximized = false;

  string _authorName = "";

  string _versionMajor = "0";
  string _eraFormat = "BC/AD";
  string _dateFormat = "MMDDYYYY";
  string _timeFormat = "12";
  /// <summary>
  /// This field initializer runs for every Config built, including the one the deserializer creates
  /// before it applies a saved DataPath.
  /// </summary>
  string _dataPath = GetUserDataPath();
  string _memoryMode = "FLASH";

  bool _showEra = false;
  bool _showYear = true;
  bool _showMonth = false;
  bool _showDay = false;
  bool _showHour = false;
  bool _showMinute = false;


  //--- instance constructor ---//
  public Config()
  {
    // Fires MRUChanged when list contents change, so adding or removing a file name saves too, not
    // only replacing the whole list through the MRU setter.
    _mru = new StringList( new ChangeNotificationDelegate( MRUChanged ) );
  }


  /// <summary>
  /// Reads the settings kept at path as Load reads the default file (missing or unreadable: the
  /// defaults), saves back to that path from then on, and turns auto-persist on after reading.
  /// </summary>
  public Config( string path ) : this()
  {
    _path = path;
    StreamReader stream = null;
    try
    {
      stream = File.OpenText( path );
      Config loaded = (Config)new XmlSerializer( typeof( Config ) ).Deserialize( stream );
      stream.Close();
      foreach( System.Reflection.PropertyInfo p in typeof( Config ).GetProperties() )
        if( p.CanWrite && p.Name != "AutoPersist" && p.Name != "MRU" )
          p.SetValue( this, p.GetValue( loaded, null ), null );
      foreach( string file in loaded.MRU )
        _mru.Add( file );
    }
    catch( Exception )
    {
      if( stream != null )
        stream.Close();
    }
    _autoPersist = true;
  }


  //--- instance methods ---//
  void MRUChanged()
  {
    if( _autoPersist )
      Save();
  }

  /// <summary>
  /// Kept out of the XML so a loaded Config never turns saving on by itself; only the static
  /// constructor sets it for the global instance, and Config( string path ) for the one it reads.
  /// </summary>
  [XmlIgnore]
  public bool AutoPersist
  {
    get { return( _autoPersist ); }
    set { _autoPersist = value; }
  }

  [XmlElement] 
  public int MaxMRU
  {
    get { return( _maxMRU ); }
    set 
    { 
      _maxMRU = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlArray] 
  public StringList MRU
  {
    get { return( _mru ); }
    set 
    { 
      _mru = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public int FrmMainLeft
  {
    get { return( _frmMainLeft ); }
    set 
    { 
      _frmMainLeft = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public int FrmMainTop
  {
    get { return( _frmMainTop ); }
    set 
    { 
      _frmMainTop = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public int FrmMainWidth
  {
    get { return( _frmMainWidth ); }
    set 
    { 
      _frmMainWidth = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public int FrmMainHeight
  {
    get { return( _frmMainHeight ); }
    set 
    { 
      _frmMainHeight = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public bool FrmMainMaximized
  {
    get { return( _frmMainMaximized ); }
    set 
    { 
      _frmMainMaximized = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public string AuthorName
  {
    get { return( _authorName ); }
    set 
    { 
      _authorName = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public string VersionMajor
  {
    get { return( _versionMajor ); }
    set 
    { 
      _versionMajor = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public string EraFormat
  {
    get { return( _eraFormat ); }
    set 
    { 
      _eraFormat = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public string DateFormat
  {
    get { return( _dateFormat ); }
    set 
    { 
      _dateFormat = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public string TimeFormat
  {
    get { return( _timeFormat ); }
    set 
    { 
      _timeFormat = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public string DataPath
  {
    get { return( _dataPath ); }
    set 
    { 
      _dataPath = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public string MemoryMode
  {
    get { return( _memoryMode ); }
    set 
    { 
      _memoryMode = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public bool ShowEra
  {
    get { return( _showEra ); }
    set 
    { 
      _showEra = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public bool ShowYear
  {
    get { return( _showYear ); }
    set 
    { 
      _showYear = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public bool ShowMonth
  {
    get { return( _showMonth ); }
    set 
    { 
      _showMonth = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public bool ShowDay
  {
    get { return( _showDay ); }
    set 
    { 
      _showDay = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public bool ShowHour
  {
    get { return( _showHour ); }
    set 
    { 
      _showHour = value;
      if( _autoPersist )
        Save();
    }
  }

  [XmlElement] 
  public bool ShowMinute
  {
    get { return( _showMinute ); }
    set 
    { 
      _showMinute = value;
      if( _autoPersist )
        Save();
    }
  }


  /// <summary>
  /// Writes every XmlElement and XmlArray property, overwriting the whole file on each change.
  /// </summary>
  public void Save()
  {
    // Any failure, such as a read-only program folder, is swallowed, so a setting can change in
    // memory without reaching disk.
    try
    {
      // The file sits beside the executable with its extension swapped for ".cfg", e.g.
      // "C:\Tools\TImeSpan.exe" gives "C:\Tools/TImeSpan.cfg"; Load must build the same path.
      // An instance built by Config( path ) saves to that path instead.
      string path = Path.GetDirectoryName( Application.ExecutablePath ) + "/" + 
                    Path.GetFileNameWithoutExtension( Application.ExecutablePath ) + ".cfg";
      if( _path != null )
        path = _path;

      StreamWriter stream = File.CreateText( path );
      XmlSerializer serializer = new XmlSerializer( typeof( Config ) );

      serializer.Serialize( stream, this );
      stream.Close();
    }
    catch( Exception )
    {
    }
  }

  /// <summary>
  /// Builds a new instance on every call; the static constructor keeps the one stored in global.
  /// </summary>
  public static Config Load()
  {
    Config config = null;
    StreamReader stream = null;
    try
    {
      // A missing, unreadable or malformed file falls through to the catch and yields a fresh
      // Config with the field defaults.
      string path = Path.GetDirectoryName( Application.ExecutablePath ) + "/" + 
                    Path.GetFileNameWithoutExtension( Application.ExecutablePath ) + ".cfg";
                    
      stream = File.OpenText( path );
      XmlSerializer deserializer = new XmlSerializer( typeof( Config ) );

      config = (Config)deserializer.Deserialize( stream );
      stream.Close();
    }
    catch( Exception )
    {
      if( stream != null )
        stream.Close();
      config = new Config();
    }

    return( config );
  }
}

// ------------------------------------------------------------------------------------
}
