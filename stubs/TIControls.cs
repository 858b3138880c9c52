// Stand-in for TIControls, the maker's control library: owner-draws a main menu with the images
// of an image list. Written from the calls the program makes.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace TIControls
{
	public class TIMenuDrawer
	{
		private static Hashtable _imageIndex = new Hashtable();
		private ImageList _images;

		/// <summary>
		/// Makes every item below the top level owner-drawn: its image, its text and its shortcut.
		/// </summary>
		public void CustomDrawMenu(MainMenu menu, ImageList images)
		{
			_images = images;
			foreach (MenuItem top in menu.MenuItems)
				Attach(top.MenuItems);
		}

		public void SetImageIndex(MenuItem item, int index)
		{
			_imageIndex[item] = index;
		}

		private void Attach(Menu.MenuItemCollection items)
		{
			foreach (MenuItem item in items)
			{
				if (!item.OwnerDraw)
				{
					item.OwnerDraw = true;
					item.MeasureItem += new MeasureItemEventHandler(Item_MeasureItem);
					item.DrawItem += new DrawItemEventHandler(Item_DrawItem);
				}
				Attach(item.MenuItems);
			}
		}

		private static string ShortcutText(MenuItem item)
		{
			if (item.Shortcut == Shortcut.None || !item.ShowShortcut)
				return "";
			return System.ComponentModel.TypeDescriptor.GetConverter(typeof(Keys)).ConvertToString((Keys)item.Shortcut);
		}

		private void Item_MeasureItem(object sender, MeasureItemEventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			if (item.Text == "-")
			{
				e.ItemHeight = 8;
				e.ItemWidth = 20;
				return;
			}
			Font font = SystemInformation.MenuFont;
			SizeF text = e.Graphics.MeasureString(item.Text.Replace("&", "") + "    " + ShortcutText(item), font);
			e.ItemHeight = Math.Max(20, (int)text.Height + 4);
			e.ItemWidth = 24 + (int)text.Width + (item.IsParent ? 28 : 16);
		}

		private void Item_DrawItem(object sender, DrawItemEventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			Graphics g = e.Graphics;
			Rectangle r = e.Bounds;
			bool selected = (e.State & DrawItemState.Selected) != 0;
			g.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Menu, r);
			if (item.Text == "-")
			{
				int y = r.Top + r.Height / 2;
				g.DrawLine(SystemPens.ControlDark, r.Left + 2, y, r.Right - 2, y);
				return;
			}
			object index = _imageIndex[item];
			if (item.Checked)
				g.DrawString("\u2713", SystemInformation.MenuFont, SystemBrushes.MenuText, r.Left + 4, r.Top + 2);
			else if (index != null && _images != null && (int)index < _images.Images.Count)
				_images.Draw(g, r.Left + 2, r.Top + (r.Height - 16) / 2, (int)index);

			Brush brush = !item.Enabled ? SystemBrushes.GrayText : (selected ? SystemBrushes.HighlightText : SystemBrushes.MenuText);
			StringFormat format = new StringFormat();
			format.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
			format.LineAlignment = StringAlignment.Center;
			RectangleF textRect = new RectangleF(r.Left + 24, r.Top, r.Width - 28, r.Height);
			g.DrawString(item.Text, SystemInformation.MenuFont, brush, textRect, format);
			format.Alignment = StringAlignment.Far;
			g.DrawString(ShortcutText(item), SystemInformation.MenuFont, brush, textRect, format);
			// Windows draws the submenu arrow after an owner-drawn item; Mono leaves it to the item.
			if (item.IsParent)
			{
				int x = r.Right - 12, y = r.Top + r.Height / 2;
				g.FillPolygon(brush, new Point[] { new Point(x, y - 4), new Point(x + 4, y), new Point(x, y + 4) });
			}
		}
	}
}
