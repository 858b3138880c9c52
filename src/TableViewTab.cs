/*
 * Shows a topic's events as a three-column list (event name, category name, formatted date) and
 * prints the same table. UpdateData rebuilds the rows from the parent ChildWindow's topic, either
 * every category in order or only the current one, and selects the row matching the parent's
 * current category and event indices. List_SelectionChanged maps a chosen row back to those
 * indices. Printing runs through one PrintDocument whose PrintPage handler calls PaintIt, which
 * draws one page and keeps the first unprinted category and event in fields so the next page
 * resumes there. Context-menu items forward to the parent form.
 */
using System;

using System.Drawing;


using System.Windows.Forms;

namespace TImeSpan

{
public class TableViewTab : TabPage

{

/// <summary>
/// Not set by the constructor; UpdateData, the print methods and the menu handlers all dereference
/// it, so it must be assigned before any of them runs.
/// </summary>
public ChildWindow _parentForm;

/// <summary>
/// Flat row index of the first row of the selected row's category, recomputed in
/// List_SelectionChanged.
/// </summary>
private int _startIDX;

public ListView _tableList;

private ColumnHeader _eventName;

private ColumnHeader _timeLineName;

private ColumnHeader _eventDate;

private ContextMenu _rightClickMenu;

private MenuItem _copyEventMenu;

private MenuItem _pasteEventMenu;

private MenuItem _seperatorEventMenu;

private MenuItem _deleteEventMenu;

private MenuItem _renameEventMenu;

private MenuItem _seperatorEventMenu2;

private MenuItem _spellCheckEventMenu;

/// <summary>
/// Resume point for the next printed page; null means printing starts from the first category or
/// event.
/// </summary>
private CCategory _lastCategory = null;

private CTIEvent _lastEvent = null;

/// <summary>
/// Row that did not fit on the page being drawn, recorded in the name pass and copied to
/// _lastCategory and _lastEvent at the end of PaintIt when more pages follow.
/// </summary>
private CCategory _lastCategory2 = null;

private CTIEvent _lastEvent2 = null;

private System.Windows.Forms.PrintDialog _prntDlg;

private System.Windows.Forms.PrintPreviewDialog _prntPreviewCtrl;

private System.Drawing.Printing.PrintDocument _printDocument;

private System.Windows.Forms.PageSetupDialog _printSetupDlg;

/// <summary>
/// Bottom of the current page's margin bounds, set by the PrintPage handler before PaintIt reads
/// it.
/// </summary>
public int _printBottom;





public TableViewTab() 

{

_startIDX = 0;

InitializeComponent();

}



private void InitializeComponent() 

{

this._tableList = new ListView();

_eventName = new ColumnHeader();

_timeLineName = new ColumnHeader();

_eventDate = new ColumnHeader();

_prntDlg = new System.Windows.Forms.PrintDialog();

_printDocument = new System.Drawing.Printing.PrintDocument();

_prntPreviewCtrl = new System.Windows.Forms.PrintPreviewDialog();

_printSetupDlg = new System.Windows.Forms.PageSetupDialog();

_rightClickMenu = new ContextMenu();

this._copyEventMenu = new MenuItem();

_pasteEventMenu = new MenuItem();

_seperatorEventMenu = new MenuItem();

_deleteEventMenu = new MenuItem();

_renameEventMenu = new MenuItem();

_seperatorEventMenu2 = new MenuItem();

_spellCheckEventMenu = new MenuItem();





_rightClickMenu.MenuItems.AddRange(new MenuItem[] {

this._copyEventMenu, 

this._pasteEventMenu, 

this._seperatorEventMenu, 

this._deleteEventMenu, 

this._renameEventMenu, 

this._seperatorEventMenu2, 

this._spellCheckEventMenu});



this._copyEventMenu.Index = 0;

this._copyEventMenu.Text = "&Copy Event";



this._copyEventMenu.Click += new System.EventHandler(this.CopyEvent_Clicked);



this._pasteEventMenu.Index = 1;

this._pasteEventMenu.Text = "&Paste Event";

this._pasteEventMenu.Click += new System.EventHandler(this.PasteEvent_Clicked);





this._seperatorEventMenu.Index = 2;

this._seperatorEventMenu.Text = "-";







this._deleteEventMenu.Index = 3;

this._deleteEventMenu.Text = "&Delete Event";

this._deleteEventMenu.Click += new System.EventHandler(this.DeleteEvent_Clicked);





this._renameEventMenu.Index = 4;

this._renameEventMenu.Text = "&Rename Event";

this._renameEventMenu.Click += new System.EventHandler(this.RenameEvent_Clicked);



_seperatorEventMenu2.Index = 5;

_seperatorEventMenu2.Text = "-";



_spellCheckEventMenu.Index = 6;

_spellCheckEventMenu.Text = "&Spell Check Event";

_spellCheckEventMenu.Click += new System.EventHandler(this.SpellCheckerEvent_Clicked);



this.Controls.Add(_tableList);



this._tableList.Columns.AddRange(new ColumnHeader[] {

this._eventName, 

this._timeLineName, 

this._eventDate});

this._tableList.FullRowSelect = true;

this._tableList.AllowColumnReorder = true;

this._tableList.GridLines = true;



this._tableList.Location = new System.Drawing.Point(8, 8);

this._tableList.Name = "_tableList";

this._tableList.Size = new System.Drawing.Size(603, 350);

this._tableList.TabIndex = 0;

this._tableList.View = View.Details;

this._tableList.MultiSelect = false;

this._tableList.SelectedIndexChanged += new EventHandler(List_SelectionChanged);

this._tableList.MouseDown += new System.Windows.Forms.MouseEventHandler(MouseDown_Event);

Font listFont = new Font("TI Uni", 9);

_tableList.Font = listFont;

_tableList.DoubleClick += new EventHandler(this._tableList_DoubleClick);



_eventName.Text = "Event Name";

_eventName.Width = 210;

_timeLineName.Text = "Timeline Name";

_timeLineName.Width = 190;

_eventDate.Text = "Event Date";

_eventDate.Width = 190;



_prntDlg.AllowPrintToFile= false;

_prntDlg.AllowSelection = true;

_prntDlg.AllowSomePages = true;

_prntDlg.Document = _printDocument;

_printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this._printDocument_PrintPage);

_prntPreviewCtrl.AutoScrollMargin = new System.Drawing.Size(0, 0);

_prntPreviewCtrl.AutoScrollMinSize = new System.Drawing.Size(0, 0);

_prntPreviewCtrl.ClientSize = new System.Drawing.Size(400, 300);

_prntPreviewCtrl.Document = _printDocument;

_prntPreviewCtrl.Enabled = true;

_prntPreviewCtrl.Location = new System.Drawing.Point(354, 13);

_prntPreviewCtrl.MinimumSize = new System.Drawing.Size(375, 250);

_prntPreviewCtrl.Name = "_prntPreviewCtrl";

_prntPreviewCtrl.TransparencyKey = System.Drawing.Color.Empty;

_prntPreviewCtrl.Visible = false;

_printSetupDlg.Document = _printDocument;

_printSetupDlg.MinMargins = new System.Drawing.Printing.Margins(0, 0, 0, 0);

_printBottom = 0;

}





/// <summary>
/// In all-categories mode rows are added category by category, so a row's position is the event
/// count of all earlier categories plus its index within its own category. With categories of 3 and
/// 2 events and current indices 1 and 0, the selected row is row 3.
/// </summary>
public void UpdateData() {

this._tableList.Items.Clear();



int categoryIDX, i;



if(_parentForm._showAllCategories) 

{

categoryIDX = 0;

//Load EventTable

foreach (CCategory tmpCategory in _parentForm._topic.m_categoryList) 

{

i = 0;

foreach (CTIEvent tmpEvent in tmpCategory.m_eventList) 

{

String[] itemStrings = new String[] { tmpEvent.m_eventName, tmpCategory.m_categoryName, _parentForm._topic.ConvertEventDateToString(tmpEvent, true)};

ListViewItem item = new ListViewItem (itemStrings, 0);

this._tableList.Items.Add(item);

if(categoryIDX == _parentForm._curCategoryIDX && i == _parentForm._curEventIDX) 

{

item.Selected = true;

item.Focused = true;

}

i++;

}

categoryIDX++;

}



this._tableList.Focus();

this._tableList.Select();



}

else//Show the selected category

{

// With one category shown, row index equals the event index within CurCategory, so _curEventIDX
// maps straight to a row.
foreach (CTIEvent tmpEvent in	_parentForm.CurCategory.m_eventList)

{

String[] itemStrings = new String[] { tmpEvent.m_eventName, _parentForm.CurCategory.m_categoryName, ((_parentForm._topic.ConvertEventDateToString(tmpEvent, true)) )};

ListViewItem item = new ListViewItem(itemStrings, 0);

this._tableList.Items.Add(item);

}

Console.WriteLine("above selected");

// A category with no events has no row to select.
if(_parentForm._curEventIDX < this._tableList.Items.Count)

{

this._tableList.Items[_parentForm._curEventIDX].Selected = true;

this._tableList.Items[_parentForm._curEventIDX].Focused = true;

}

this._tableList.Focus();

this._tableList.Select();

}

}



/// <summary>
/// PaintIt has no notion of page ranges or a selection, so those dialog options are turned off here
/// even though InitializeComponent enabled them.
/// </summary>
public void Print_Topic() {

_prntDlg.Document = _printDocument;

_prntDlg.AllowSomePages = false;

_prntDlg.AllowSelection = false;

_prntDlg.AllowPrintToFile = false;



if(_prntDlg.ShowDialog() == DialogResult.OK) {

_printDocument.Print();

}



}



private void _printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e) {

// PaintIt reads _printBottom, the bottom margin, for its page-break test, so it must be set before
// the call.
_printBottom = e.MarginBounds.Bottom;

// The print job keeps raising PrintPage while this is true, and each call continues from the
// stored resume point.
e.HasMorePages = PaintIt(e.Graphics);

}



/// <summary>
/// A new preview dialog is built for the shared document on each call; the preview renders through
/// PaintIt too, so it walks and then clears the same resume state. A missing printer surfaces as
/// InvalidPrinterException and gets a message box.
/// </summary>
public void Print_Preview() {

try {

PrintPreviewDialog prviewdlg = new PrintPreviewDialog();

prviewdlg.Document = _printDocument;

prviewdlg.ShowDialog(this);

prviewdlg.Dispose();

}

catch( System.Drawing.Printing.InvalidPrinterException) {

MessageBox.Show(Resource.IDS_NO_PRINTERS, Resource.IDS_APP_TITLE);

}

catch (Exception ex) {

MessageBox.Show(ex.ToString());

}

}



/// <summary>
/// The dialog edits the shared document's page settings, so margins chosen here change MarginBounds
/// and thus _printBottom.
/// </summary>
public void Print_Setup() { 

try{ 

_printSetupDlg.ShowDialog(this); 

}

catch( System.Drawing.Printing.InvalidPrinterException) {

MessageBox.Show(Resource.IDS_NO_PRINTERS, Resource.IDS_APP_TITLE);

}

}



/// <summary>
/// Draws the title, then each column in its own pass from the top row, then the rule lines and
/// headers, and returns true when rows remain. Spacing comes from the height of "E": at height 15,
/// deltaY is 15, YSpacing is 70, XOffset 35, rows start at y 105 and the column gap is 17.
/// </summary>
private bool PaintIt(System.Drawing.Graphics graphics) {

SolidBrush pBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);

Font textFont = new Font("TI Uni", 10);

SizeF size = graphics.MeasureString("E", textFont);





int deltaY = (int)size.Height;

int YSpacing = (int)(4.7 * size.Height);

int XOffset = YSpacing/2; 



Font titleFont = new System.Drawing.Font("TI Uni", 19);

Point loc = new System.Drawing.Point(XOffset,  YSpacing/2);



//print Title

graphics.DrawString(_parentForm._topic.m_titleName, titleFont, pBrush, loc.X, loc.Y);



//print data

titleFont.Dispose();

titleFont = new System.Drawing.Font("TI Uni", 10);

Pen pen = new System.Drawing.Pen(System.Drawing.Color.Black, 1);



int x = XOffset;

int y = (int)(YSpacing * 1.5);



int ySpacing = YSpacing/4;



// Column widths start at their header widths and grow to the widest cell drawn, so the box and
// headers use the widths found after all three passes.
size = graphics.MeasureString("Event Name", textFont);

int maxWidth1 = (int)size.Width;

size = graphics.MeasureString("Event Date", textFont);

int maxWidth2 = (int)size.Width;

size = graphics.MeasureString("Timeline Name", textFont);

int maxWidth3 = (int)size.Width;



bool morePages = false;



if(_parentForm._showAllCategories) 

{

/*

* Loop for the number of columns

* loop 1 = event names

* loop 2 = timeline names

* loop 3 = event dates

* 

*/



for(int columns = 0; columns <= 2; columns ++) 

{

bool foundFirstCategory = false;

bool foundFirstEvent = false;

morePages = false;

y = (int)(YSpacing * 1.5);



if(columns == 1) 

{

// Each later column starts after the previous column's width as widened during the earlier passes.
x += maxWidth1 + ySpacing;

}

else if(columns == 2) 

{

x += maxWidth3 + ySpacing;

}



//Go through the list of categories

foreach (CCategory tmpCategory in  _parentForm._topic.m_categoryList)

{

if(morePages) 

{

break;

}



//Have to start from last TimePoint

if(foundFirstCategory || _lastCategory == null || tmpCategory == _lastCategory) 

{

foundFirstCategory = true;

//run through the events for this category

foreach(CTIEvent tmpEvent in tmpCategory.m_eventList) 

{

//set to true since we are at a valid starting event

if(foundFirstEvent || _lastEvent == null || tmpEvent == _lastEvent) 

{

foundFirstEvent = true;

//Print Name Column

if(columns == 0) 

{

//Check end of page

if(y + deltaY*2  > _printBottom) 

{

_lastCategory2 = tmpCategory;

_lastEvent2 = tmpEvent;

morePages = true;

break;

}

string textS = tmpEvent.m_eventName;

// Names over 34 characters are cut to their first 27 characters plus "...".
if(textS.Length > 34)

{

textS = (textS.Substring(0, 27)) + "...";

}

graphics.DrawString(textS, textFont, pBrush, x, y);

y += deltaY;

SizeF s = graphics.MeasureString(textS, textFont);

if(s.Width > maxWidth1) 

{

maxWidth1 = (int)s.Width;

}



}

//Print Category Column

else if (columns == 1) 

{

//Check end of page

if(y + deltaY*2  > _printBottom) 

{

morePages = true;

break;

}

graphics.DrawString(tmpCategory.m_categoryName, textFont, pBrush, x, y);

y += deltaY;

SizeF s = graphics.MeasureString(tmpCategory.m_categoryName, textFont);

if(s.Width > maxWidth3) 

{

maxWidth3 = (int)s.Width;

}

}

//Print Date Column

else if (columns == 2) 

{

//Check end of page

if(y + deltaY*2  > _printBottom) 

{

morePages = true;

break;

}

string textS = _parentForm._topic.ConvertEventDateToString(tmpEvent, true);

graphics.DrawString(textS, textFont, pBrush, x, y);

y += deltaY;

SizeF s = graphics.MeasureString(textS, textFont);

if(s.Width > maxWidth2) 

{

maxWidth2 = (int)s.Width;

}

}



}//end if foundFirstEvent

}//end foreach event

}//end if foundFirstCategory

}//end foreach

}//end for

}

else 

{

//Category not shown



/*

* Loop for the number of columns

* loop 1 = event names

* loop 2 = timeline names

* loop 3 = event dates

* 

*/



for(int columns = 0; columns <= 2; columns ++) 

{

bool foundFirstEvent = false;

y = (int)(YSpacing * 1.5);



if(columns == 1) 

{

x += maxWidth1 + ySpacing;

}

else if(columns == 2) 

{

x += maxWidth3 + ySpacing;

}



//run through the events for this category

foreach(CTIEvent tmpEvent in _parentForm.CurCategory.m_eventList) 

{

//Have to start from last event

if(!foundFirstEvent && _lastEvent != null && tmpEvent != _lastEvent) 

{

continue;

}

foundFirstEvent = true;

//Print Name Column

if(columns == 0) 

{

//Check end of page

if(y + deltaY*2  > _printBottom) 

{

_lastEvent2 = tmpEvent;

morePages = true;

break;

}

string textS = tmpEvent.m_eventName;

if(textS.Length > 34)

{

textS = (textS.Substring(0, 27)) + "...";

}

graphics.DrawString(textS, textFont, pBrush, x, y);

y += deltaY;

SizeF s = graphics.MeasureString(textS, textFont);

if(s.Width > maxWidth1) 

{

maxWidth1 = (int)s.Width;

}



}

//Print Category Column

else if (columns == 1) 

{

//Check end of page

if(y + deltaY*2  > _printBottom) 

{

morePages = true;

break;

}

graphics.DrawString(_parentForm.CurCategory.m_categoryName, textFont, pBrush, x, y);

y += deltaY;

SizeF s = graphics.MeasureString(_parentForm.CurCategory.m_categoryName, textFont);

if(s.Width > maxWidth3) 

{

maxWidth3 = (int)s.Width;

}

}

//Print Date Column

else if (columns == 2) 

{

//Check end of page

if(y + deltaY*2  > _printBottom) 

{

morePages = true;

break;

}

string textS = _parentForm._topic.ConvertEventDateToString(tmpEvent, true);

graphics.DrawString(textS, textFont, pBrush, x, y);

y += deltaY;

SizeF s = graphics.MeasureString(textS, textFont);

if(s.Width > maxWidth2) 

{

maxWidth2 = (int)s.Width;

}

}

}//end foreach event

}//end for

}//end else



{

//Draw the box

int YSpacingToBox = (int)(YSpacing * 1.4);

// The rule spans all three widths plus their gaps; the vertical dividers sit gap/1.3 into each gap
// and run from one line above the rule to one line below the last row drawn in the date pass.
x = XOffset;

graphics.DrawLine(pen, x, YSpacingToBox, x + maxWidth1+ySpacing+maxWidth3+ySpacing+maxWidth2+ySpacing, YSpacingToBox);



//line between events and timelines

graphics.DrawLine(pen, (int)(x + maxWidth1+(ySpacing/1.3)), YSpacingToBox - deltaY, (int)(x + maxWidth1+(ySpacing/1.3)), y + deltaY);



//line between timelines and dates

graphics.DrawLine(pen, (int)(x + maxWidth1+ySpacing+maxWidth3+(ySpacing/1.3)), YSpacingToBox - deltaY, (int)(x + maxWidth1+ySpacing+maxWidth3+(ySpacing/1.3)), y + deltaY);



//Headers

loc = new System.Drawing.Point(x, (int)(YSpacing*1.5 - deltaY*1.4));

graphics.DrawString("Event Name", titleFont, pBrush, loc.X, loc.Y);



loc = new System.Drawing.Point(x + maxWidth1+ySpacing, (int)(YSpacing*1.5 - deltaY*1.4));

graphics.DrawString("Timeline Name", titleFont, pBrush, loc.X, loc.Y);



loc = new System.Drawing.Point(x + maxWidth1+ySpacing+maxWidth3+ySpacing, (int)(YSpacing*1.5 - deltaY*1.4));

graphics.DrawString("Event Date", titleFont, pBrush, loc.X, loc.Y);



// Promote the unprinted row to the resume point for the next page.
if(morePages) 

{

_lastCategory = _lastCategory2;

_lastEvent = _lastEvent2;

}

else 

{

// Clearing both pairs makes the next print or preview start from the top.
_lastCategory2 = _lastCategory = null;

_lastEvent2 = _lastEvent = null;

}

pBrush.Dispose();

textFont.Dispose();

titleFont.Dispose();

pen.Dispose();

return morePages;

}



}





/// <summary>
/// Walks the category sizes to turn a flat row into category and event indices. Counts 3 and 2, row
/// 4: after category 0 endIDX is 3 and 5 &gt; 3, so categoryIDX becomes 1 and _startIDX 3; after
/// category 1 endIDX is 5 and 5 &lt;= 5, giving event 1 of category 1.
/// </summary>
private void List_SelectionChanged(object sender, System.EventArgs e) {

if (_parentForm._showAllCategories) {

ListView.SelectedIndexCollection eventIndices = ((ListView)sender).SelectedIndices;

if(eventIndices.Count != 0) 

{

//no idx and no out of bounds

_startIDX = 0;

int endIDX = 0;

int categoryIDX = 0;

for(int i = 0; i < _parentForm._topic.m_categoryList.Count; i++) 

{

endIDX += ((CCategory)(_parentForm._topic.m_categoryList[i])).m_eventList.Count;

if(eventIndices[0]+1 <= endIDX) 

{

break;

}

categoryIDX++;

_startIDX = endIDX;

}



_parentForm._curEventIDX = eventIndices[0] - _startIDX;

_parentForm._curCategoryIDX = categoryIDX;

}

}

else {

ListView.SelectedIndexCollection eventIndices = ((ListView)sender).SelectedIndices;

if(eventIndices.Count != 0) 

{

_parentForm._curEventIDX = eventIndices[0];

}

}

}

private void MouseDown_Event(object sender, System.Windows.Forms.MouseEventArgs e) {

System.Drawing.Point cornerOfWindow = new System.Drawing.Point(e.X, e.Y);



//Look for the right mouse button

if(e.Button == System.Windows.Forms.MouseButtons.Right) 

{

// The menu is shown at the click, in the list's own coordinates.
this._rightClickMenu.Show(this._tableList, cornerOfWindow);

}

}



private void CopyEvent_Clicked(object sender, System.EventArgs e) 

{

_parentForm.CopyEvent();

}

/// <summary>
/// The topic's event lists change, so the rows are rebuilt.
/// </summary>
private void PasteEvent_Clicked(object sender, System.EventArgs e) 

{

_parentForm.PasteEvent();

UpdateData();

}

private void DeleteEvent_Clicked(object sender, System.EventArgs e)

{

_parentForm.DeleteEvent();

UpdateData();

}

private void RenameEvent_Clicked(object sender, System.EventArgs e)

{

_parentForm.RenameEvent();

}



private void SpellCheckerEvent_Clicked(object sender, System.EventArgs e)

{

_parentForm.SpellCheckEvent();

}



public void UpdateScrollPos() {

// Brings the current event's row, the one UpdateData selected, into view.
if(this._tableList.SelectedItems.Count > 0) 

{

this._tableList.SelectedItems[0].EnsureVisible();

}

}





private void _tableList_DoubleClick(object sender, System.EventArgs e)

{

// Double-clicking a row switches the parent's view control to the event view tab.
_parentForm._viewControl.SelectedIndex = ChildWindow.EVENT_VIEW_IDX; //show event view

}

}

}
