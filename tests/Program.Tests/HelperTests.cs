using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using ATL;
using Xunit;
using static Module1;
using static Support;

public unsafe class HelperTests
{
	/// <summary>
	/// Every wrapper gets the same 84 zeroed bytes whatever T is, which covers every offset these
	/// tests touch.
	/// </summary>
	private static T* NewObject<T>() where T : unmanaged => (T*)NativeMemory.AllocZeroed(84U);

	[Fact]
	public void ListComboTreeAndSliderHelpers()
	{
		// The parent has no dialog template, so each GetDlgItem below creates its child on first
		// lookup.
		int parent = CreateChildWindow(0, 0);
		CListCtrl* list = (CListCtrl*)WndFromHandle(GetDlgItem(parent, 1));
		CComboBox* combo = (CComboBox*)WndFromHandle(GetDlgItem(parent, 2));
		CTreeCtrl* tree = (CTreeCtrl*)WndFromHandle(GetDlgItem(parent, 3));
		CSliderCtrl* slider = (CSliderCtrl*)WndFromHandle(GetDlgItem(parent, 4));
		fixed (char* first = "Raid 0", second = "Raid 1", search = "raid 1")
		{
			// Both rows go in at row 0, so the second insert pushes "Raid 1" down to row 1.
			AddListRow(list, 0, second);
			AddListRow(list, 0, first);
			Assert.Equal(new[] { "Raid 0", "Raid 1" }, WindowAt(*(int*)((nint)list + 32)).Rows);
			Assert.Equal(0U, SetListExtendedStyle(list, 32U));
			Assert.Equal(32, WindowAt(*(int*)((nint)list + 32)).ExtendedStyle);
			Assert.Equal(2U, GetListItemCount(list));
			// This follows the x64 tagLVITEMW layout that LVM_SETITEMW reads: mask 1 (text) at 0,
			// iItem 1 at +4, iSubItem left 0 at +8, pszText at +24.
			byte* listItem = stackalloc byte[64];
			*(uint*)listItem = 1U;
			*(int*)(listItem + 4) = 1;
			*(char**)(listItem + 24) = search;
			Assert.Equal(1, SetListItem(list, (tagLVITEMW*)listItem));
			Assert.Equal(new[] { "Raid 0", "raid 1" }, WindowAt(*(int*)((nint)list + 32)).Rows);
			// A header answers HDM_GETITEMCOUNT with its parent's Columns, so setting the list's
			// count to 2 is what the header reports.
			WindowAt(*(int*)((nint)list + 32)).Columns = 2;
			Assert.Equal(2, GetHeaderItemCount(ListCtrlGetHeaderCtrl(list)));
			Assert.Equal(0, AddComboString(combo, first));
			Assert.Equal(1, AddComboString(combo, second));
			// Starting after row -1 with two rows, the search checks (-1+1+2)%2 = 0 ("Raid 0", no
			// match), then row 1, which matches regardless of case.
			Assert.Equal(1, FindComboString(combo, -1, search));
			Assert.Equal(-1, WindowAt(*(int*)((nint)combo + 32)).Selected);
			Assert.Equal(2, GetComboItemCount(combo));
			ResetComboContent(combo);
			// With no rows the search loop never runs, so the result is -1.
			Assert.Equal(-1, FindComboString(combo, -1, search));
			// Child and sibling share root as parent in insertion order, so NEXT from child gives
			// sibling and NEXT from sibling gives nothing.
			_TREEITEM* root = AddTreeItem(tree, null, first);
			_TREEITEM* child = AddTreeItem(tree, root, second);
			_TREEITEM* sibling = AddTreeItem(tree, root, search);
			Assert.True(GetRootTreeItem(tree) == root);
			Assert.True(GetChildTreeItem(tree, root) == child && GetParentTreeItem(tree, child) == root);
			Assert.True(GetNextTreeItem(tree, child, 1U) == sibling && GetNextTreeItem(tree, sibling, 1U) == null);
			Assert.Equal(1, SetTreeItemImages(tree, child, 5, 6));
			TreeItem childItem = (TreeItem)handles[(int)child];
			Assert.Equal(new[] { 5, 6 }, new[] { childItem.Image, childItem.SelectedImage });
			// Mask 34 is 2|32, image and selected image; hItem sits at +8 (two ints in), iImage at
			// item[9] (+36) and iSelectedImage at item[10] (+40).
			int* item = stackalloc int[14];
			item[0] = 34;
			*(_TREEITEM**)(item + 2) = child;
			(item[9], item[10]) = (7, 8);
			Assert.Equal(1, SetTreeItem(tree, (tagTVITEMW*)item));
			Assert.Equal(new[] { 7, 8 }, new[] { childItem.Image, childItem.SelectedImage });
			// No list is stored yet, so the first set returns null; the second returns the earlier
			// object, whose +4 still holds 77.
			CImageList* images = NewObject<CImageList>();
			*(int*)((nint)images + 4) = 77;
			Assert.True(SetTreeImageList(tree, images, 0) == null);
			Assert.Equal(77, *(int*)((nint)SetTreeImageList(tree, null, 0) + 4));
			// Children are registered after their parent, so deleting root removes all three items
			// in one pass.
			Assert.Equal(1, DeleteTreeItem(tree, root, 0U));
			Assert.True(GetChildTreeItem(tree, root) == null && GetNextTreeItem(tree, null, 0U) == null);
		}
		// TBM_SETPOS clamps to the 0..50 range, so 70 becomes 50.
		SliderCtrlSetRange(slider, 0, 50, 1);
		SetSliderPosition(slider, 40);
		Assert.Equal(40, GetSliderPosition(slider));
		SetSliderPosition(slider, 70);
		Assert.Equal(50, GetSliderPosition(slider));
		SetSliderFrequency(slider, 10);
		Assert.Equal(10, WindowAt(*(int*)((nint)slider + 32)).TickFrequency);
	}

	[Fact]
	public void MenuToolbarGdiWindowAndResourceHelpers()
	{
		CWinRaidApp* app = Start();
		CWnd* wnd = WndFromHandle(CreateChildWindow(0, 0));
		CMenu* menu = NewObject<CMenu>();
		fixed (char* open = "Open", close = "Close")
		{
			Assert.Equal(1, CreateEmptyPopupMenu(menu));
			AppendMenuItem(menu, 0U, 100U, open);
			AppendMenuItem(menu, 0U, 101U, close);
		}
		Assert.Equal(1, RemoveMenuItem(menu, 101U, 0U));
		// Only one item is left, at position 0, so removing by position 1 fails.
		Assert.Equal(0, RemoveMenuItem(menu, 1U, 1024U));
		Assert.Equal(1U, GetMenuItemTotal(menu));
		SetWindowMenu(wnd, menu);
		Assert.True(GetMenuHandle(GetWindowMenu(wnd)) == GetMenuHandle(menu));
		CToolBar* toolBar = (CToolBar*)WndFromHandle(CreateChildWindow(0, 0));
		Assert.Equal(1, LoadToolBarByResourceId(toolBar, 128U));
		SetToolBarButtonEnabled(AsToolBarCtrl(toolBar), 57600, 0);
		Assert.Contains(57600, WindowAt(*(int*)((nint)toolBar + 32)).DisabledButtons);
		// 23 ints make the 92 bytes that CreateFontIndirectW copies and GetObjectW returns.
		int* logFont = stackalloc int[23];
		logFont[0] = 12;
		CFont* font = NewObject<CFont>();
		Assert.Equal(1, CreateFontFromLogFont(font, (tagLOGFONTW*)logFont));
		int* read = stackalloc int[23];
		Assert.Equal(92, GetGdiObjectInfo((CGdiObject*)font, 92, read));
		Assert.Equal(12, read[0]);
		WindowAt(*(int*)((nint)wnd + 32)).Font = *(int*)((nint)font + 4);
		Assert.True(GetWindowFont(wnd) == FromFontHandle((HFONT__*)(*(int*)((nint)font + 4))));
		CBitmap* bitmap = NewObject<CBitmap>();
		Assert.Equal(1, LoadBitmapResource(bitmap, 130U));
		Assert.True(LoadAppIcon((CWinApp*)app, 128U) != null && AfxGetResourceHandle() != null);
		AfxSetResourceHandle(null);
		// LoadIconW yields an icon only for a loaded module handle, so a null resource handle
		// gives null.
		Assert.True(LoadAppIcon((CWinApp*)app, 128U) == null);
		CDllIsolationWrapperBase* wrapper = NewObject<CDllIsolationWrapperBase>();
		*(int*)((nint)wrapper + 12) = NewString("comctl32.dll");
		HINSTANCE__* module = GetIsolatedModuleHandle(wrapper);
		Assert.True(module != null && *(sbyte*)((nint)wrapper + 8) == 1 && GetIsolatedModuleHandle(wrapper) == module);
		ShowWaitCursor(null);
		// LoadCursorW caches one handle per cursor name, so this returns the cursor ShowWaitCursor
		// set.
		Assert.Equal(LoadCursorW(0, 32514), currentCursor);
		Window window = WindowAt(*(int*)((nint)wnd + 32));
		(window.Left, window.Top, window.Right, window.Bottom) = (100, 100, 300, 200);
		int child = CreateChildWindow(*(int*)((nint)wnd + 32), 5);
		(WindowAt(child).Left, WindowAt(child).Top, WindowAt(child).Right, WindowAt(child).Bottom) = (110, 110, 150, 130);
		tagPOINT point = new tagPOINT { x = 120, y = 115 };
		ConvertPointToClient(wnd, &point);
		Assert.Equal(child, *(int*)((nint)GetChildWindowFromPoint(wnd, point) + 32));
		Assert.True(GetChildWindowFromPoint(wnd, new tagPOINT { x = 60, y = 5 }) == wnd && GetChildWindowFromPoint(wnd, new tagPOINT { x = 250, y = 5 }) == null);
	}

	[Fact]
	public void StringTimeSocketAndThreadHelpers()
	{
		int disk = NewString("disk"), same = NewString("disk"), other = NewString("disks");
		Assert.True(IsStringEqualTo((CStringT*)&disk, (CStringT*)&same));
		Assert.False(IsStringEqualTo((CStringT*)&disk, (CStringT*)&other));
		fixed (char* text = "disk", serial = "serial S0A1", part = "S0A")
		{
			Assert.True(IsStringEqualTo((CStringT*)&disk, text));
			Assert.False(IsStringNotEqualTo((CStringT*)&disk, text));
			Assert.True(IsStringNotEqualTo((CStringT*)&other, text));
			Assert.True(wcsstr(serial, part) == serial + 7 && wcsstr(part, serial) == null);
		}
		// This is noon on the fourth day after the epoch, UTC. Any local offset lands on 3, 4 or 5
		// January, Saturday to Monday. The day is padded to width 2, hence two spaces.
		long time = 86400L * 3L + 43200L;
		Assert.Matches(new Regex("^(Sat|Sun|Mon) Jan  [345] \\d\\d:\\d\\d:\\d\\d 1970\n$"), new string(FormatWideTime(&time)));
		time = -1L;
		Assert.True(FormatWideTime(&time) == null);
		CSocket* socket = NewObject<CSocket>();
		CSocket* second = NewObject<CSocket>();
		fixed (char* loopback = "127.0.0.1")
		{
			Assert.Equal(1, CreateSocket(socket, 0U, 1, loopback));
			uint port = (uint)((IPEndPoint)HandleObject<Socket>(*(int*)((nint)socket + 4)).LocalEndPoint).Port;
			// The first socket got a port chosen by the system; binding a second socket to that
			// port fails with winsock's address-in-use error, 10048.
			Assert.Equal(0, CreateSocket(second, port, 1, loopback));
		}
		Assert.Equal(10048, GetSocketLastError());
		CWinRaidApp* app = Start();
		// SuspendThread returns the count before incrementing it, so the results are 0, then 1.
		Assert.Equal(0U, SuspendWinThread((CWinThread*)app));
		Assert.Equal(1U, SuspendWinThread((CWinThread*)app));
		// A freshly zeroed object names no thread, so the result is uint.MaxValue.
		Assert.Equal(uint.MaxValue, SuspendWinThread(NewObject<CWinThread>()));
	}
}
