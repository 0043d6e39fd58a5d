// Stand-in for Windows itself: USER (windows, controls, menus, timers, cursor, capture, message queue), GDI,
// kernel (modules, threads), the shell's tray, winsock's error and the C runtime (operator new, _wctime64).
// Handles are small positive ints from one table. A window keeps its parent, control id, enabled and check
// state, text, item rows, selected row, column count, extended style, position, slider range and tick
// frequency, tree items and the object attached to it. It answers the message numbers the program sends as
// Windows defines them and hands every other message to the attached object's message map. There is no user:
// ClickButton, SelectRow and NotifyParent do what a click or a selection would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;

internal struct HWND__ { }
internal struct HMENU__ { }
internal struct HICON__ { }
internal struct HFONT__ { }
internal struct HBITMAP__ { }
internal struct HINSTANCE__ { }
internal struct _TREEITEM { }
internal struct _IMAGELIST { }
internal struct tagNMHDR { }
internal struct tagMSG { }
internal struct tagRECT { }
internal struct tagLOGFONTW { }
internal struct tagLVITEMW { }
internal struct tagTVITEMW { }
internal struct tagTVINSERTSTRUCTW { }
internal struct tagPOINT
{
	public int x;
	public int y;
}

internal unsafe partial class Module1
{
	internal sealed class Window
	{
		public int Parent, Id, Check, Selected = -1, Columns, ExtendedStyle, Position, RangeMinimum, RangeMaximum = 100;
		public int TickFrequency, SelectionStart, SelectionEnd, Menu, Font, WizardButtons, Left, Top, Right, Bottom;
		public bool Enabled = true;
		public string Text = "";
		public nint Object;
		public readonly List<string> Rows = new List<string>();
		public readonly List<int> TreeItems = new List<int>();
		public readonly HashSet<int> DisabledButtons = new HashSet<int>();
		public readonly HashSet<uint> Timers = new HashSet<uint>();
		public readonly Dictionary<uint, int> ImageLists = new Dictionary<uint, int>();
	}

	internal sealed class TreeItem
	{
		public int Window, Parent, Image, SelectedImage;
		public string Text;
	}

	internal sealed class Module
	{
		public string Name;
		public int References;
	}

	internal sealed class GdiObject
	{
		public byte[] Data;
	}

	internal sealed class ThreadState
	{
		public uint SuspendCount;
	}

	internal static readonly List<object> handles = new List<object> { null };

	internal static readonly Queue<(int Window, uint Message, uint WParam, int LParam)> messageQueue = new Queue<(int, uint, uint, int)>();

	internal static readonly HashSet<(int Window, int Id)> trayIcons = new HashSet<(int, int)>();

	internal static readonly Dictionary<int, int> systemCursors = new Dictionary<int, int>();

	internal static int currentCursor, captureWindow, lastSocketError;

	internal static int NewHandle(object value)
	{
		handles.Add(value);
		return handles.Count - 1;
	}

	internal static T HandleObject<T>(nint handle) where T : class
	{
		return (handle > 0 && handle < handles.Count) ? handles[(int)handle] as T : null;
	}

	internal static void* @new(uint size)
	{
		return NativeMemory.AllocZeroed(size);
	}

	internal static void FreeMemory(void* memory)
	{
		NativeMemory.Free(memory);
	}

	internal static void ___CxxCallUnwindDelDtor(delegate*<void*, void> destructor, void* memory)
	{
		destructor(memory);
	}

	internal static int CreateChildWindow(int parent, int id)
	{
		return NewHandle(new Window { Parent = parent, Id = id });
	}

	/// <summary>
	/// Finds the child with the control id; the first lookup creates it, since no dialog has a template here.
	/// </summary>
	internal static int GetDlgItem(int hDlg, int id)
	{
		for (int handle = 1; handle < handles.Count; handle++)
		{
			if (handles[handle] is Window child && child.Parent == hDlg && child.Id == id)
			{
				return handle;
			}
		}
		return (HandleObject<Window>(hDlg) != null) ? CreateChildWindow(hDlg, id) : 0;
	}

	internal static int DestroyWindow(int hWnd)
	{
		Window window = HandleObject<Window>(hWnd);
		if (window == null)
		{
			return 0;
		}
		for (int handle = 1; handle < handles.Count; handle++)
		{
			if (handles[handle] is Window child && child.Parent == hWnd)
			{
				DestroyWindow(handle);
			}
		}
		if (window.Object != 0)
		{
			*(int*)(window.Object + 32) = 0;
		}
		handles[hWnd] = null;
		return 1;
	}

	internal static int PostMessageW(int hWnd, uint msg, uint wParam, int lParam)
	{
		if (HandleObject<Window>(hWnd) == null)
		{
			return 0;
		}
		messageQueue.Enqueue((hWnd, msg, wParam, lParam));
		return 1;
	}

	internal static int SendMessageW(int hWnd, uint msg, uint wParam, int lParam)
	{
		return SendMessageCore(hWnd, msg, wParam, lParam);
	}

	internal static int SendMessageW(int hWnd, uint msg, uint wParam, void* lParam)
	{
		return SendMessageCore(hWnd, msg, wParam, (nint)lParam);
	}

	internal static int SendMessageCore(int hWnd, uint msg, uint wParam, nint lParam)
	{
		Window window = HandleObject<Window>(hWnd);
		if (window == null)
		{
			return 0;
		}
		switch (msg)
		{
			case 49U: // WM_GETFONT
				return window.Font;
			case 323U: // CB_ADDSTRING
				window.Rows.Add(new string((char*)lParam));
				return window.Rows.Count - 1;
			case 326U: // CB_GETCOUNT
				return window.Rows.Count;
			case 392U: // LB_GETCURSEL
				return window.Selected;
			case 331U: // CB_RESETCONTENT
			case 4105U: // LVM_DELETEALLITEMS
				window.Rows.Clear();
				window.Selected = -1;
				return 1;
			case 332U: // CB_FINDSTRING: the first row after wParam that starts with the text, wrapping round
				for (int step = 1; step <= window.Rows.Count; step++)
				{
					int row = (int)(((int)wParam + step + window.Rows.Count) % window.Rows.Count);
					if (window.Rows[row].StartsWith(new string((char*)lParam), StringComparison.OrdinalIgnoreCase))
					{
						return row;
					}
				}
				return -1;
			case 1024U: // TBM_GETPOS
				return window.Position;
			case 1025U: // TB_ENABLEBUTTON
				if (lParam != 0)
				{
					window.DisabledButtons.Remove((int)wParam);
				}
				else
				{
					window.DisabledButtons.Add((int)wParam);
				}
				return 1;
			case 1029U: // TBM_SETPOS
				window.Position = Math.Clamp((int)lParam, window.RangeMinimum, window.RangeMaximum);
				return 0;
			case 1044U: // TBM_SETTICFREQ
				window.TickFrequency = (int)wParam;
				return 0;
			case 1136U: // PSM_SETWIZBUTTONS
				window.WizardButtons = (int)lParam;
				return 0;
			case 4100U: // LVM_GETITEMCOUNT
				return window.Rows.Count;
			case 4108U: // LVM_GETNEXTITEM: LVNI_SELECTED (2) looks for the selected row after wParam
				if ((lParam & 2) != 0)
				{
					return (window.Selected > (int)wParam) ? window.Selected : -1;
				}
				return ((int)wParam + 1 < window.Rows.Count) ? (int)wParam + 1 : -1;
			case 4124U: // LVM_DELETECOLUMN
				if ((int)wParam >= window.Columns)
				{
					return 0;
				}
				window.Columns--;
				return 1;
			case 4150U: // LVM_SETEXTENDEDLISTVIEWSTYLE: wParam is the mask, 0 meaning every bit
			{
				int previous = window.ExtendedStyle;
				int mask = (wParam == 0U) ? -1 : (int)wParam;
				window.ExtendedStyle = (previous & ~mask) | ((int)lParam & mask);
				return previous;
			}
			case 4172U: // LVM_SETITEMW: the text (LVIF_TEXT) of row iItem's first column
				if (*(int*)(lParam + 4) < 0 || *(int*)(lParam + 4) >= window.Rows.Count || *(int*)(lParam + 8) != 0)
				{
					return 0;
				}
				if ((*(uint*)lParam & 1U) != 0U)
				{
					window.Rows[*(int*)(lParam + 4)] = new string(*(char**)(lParam + 24));
				}
				return 1;
			case 4173U: // LVM_INSERTITEMW; tagLVITEMW as on x64: iItem +4, pszText +24
			{
				int row = Math.Clamp(*(int*)(lParam + 4), 0, window.Rows.Count);
				window.Rows.Insert(row, new string(*(char**)(lParam + 24)));
				if (window.Selected >= row)
				{
					window.Selected++;
				}
				return row;
			}
			case 4353U: // TVM_DELETEITEM
				return DeleteTreeItem(window, (int)lParam);
			case 4361U: // TVM_SETIMAGELIST
			{
				window.ImageLists.TryGetValue(wParam, out int previous);
				window.ImageLists[wParam] = (int)lParam;
				return previous;
			}
			case 4362U: // TVM_GETNEXTITEM
				return NextTreeItem(window, wParam, (int)lParam);
			case 4402U: // TVM_INSERTITEMW; tagTVINSERTSTRUCTW as on x64: hParent +0, item at +16
				return InsertTreeItem(hWnd, window, lParam);
			case 4415U: // TVM_SETITEMW; tagTVITEMW as on x64: mask +0, hItem +8, pszText +24, iImage +36, iSelectedImage +40
			{
				TreeItem item = HandleObject<TreeItem>(*(int*)(lParam + 8));
				if (item == null || item.Window != hWnd)
				{
					return 0;
				}
				uint mask = *(uint*)lParam;
				if ((mask & 1U) != 0U)
				{
					item.Text = new string(*(char**)(lParam + 24));
				}
				if ((mask & 2U) != 0U)
				{
					item.Image = *(int*)(lParam + 36);
				}
				if ((mask & 32U) != 0U)
				{
					item.SelectedImage = *(int*)(lParam + 40);
				}
				return 1;
			}
			case 4608U: // HDM_GETITEMCOUNT: a header counts the columns of the list it belongs to
				return HandleObject<Window>(window.Parent)?.Columns ?? 0;
			default:
				return DispatchToMessageMap(hWnd, window, msg, wParam, lParam);
		}
	}

	internal static int InsertTreeItem(int hWnd, Window window, nint insert)
	{
		int parent = *(int*)insert;
		if (parent == -65536) // TVI_ROOT
		{
			parent = 0;
		}
		if (parent != 0 && HandleObject<TreeItem>(parent)?.Window != hWnd)
		{
			return 0;
		}
		uint mask = *(uint*)(insert + 16);
		TreeItem item = new TreeItem { Window = hWnd, Parent = parent, Text = ((mask & 1U) != 0U) ? new string(*(char**)(insert + 40)) : "" };
		item.Image = ((mask & 2U) != 0U) ? *(int*)(insert + 52) : 0;
		item.SelectedImage = ((mask & 32U) != 0U) ? *(int*)(insert + 56) : 0;
		int handle = NewHandle(item);
		window.TreeItems.Add(handle);
		return handle;
	}

	/// <summary>
	/// Deletes an item with everything below it, or every item for TVI_ROOT. Parents come before their
	/// children in TreeItems, so one pass finds them all.
	/// </summary>
	internal static int DeleteTreeItem(Window window, int item)
	{
		HashSet<int> removed = new HashSet<int>();
		foreach (int handle in window.TreeItems)
		{
			if (item == -65536 || handle == item || removed.Contains(((TreeItem)handles[handle]).Parent))
			{
				removed.Add(handle);
			}
		}
		window.TreeItems.RemoveAll(removed.Contains);
		foreach (int handle in removed)
		{
			handles[handle] = null;
		}
		return (removed.Count != 0) ? 1 : 0;
	}

	/// <summary>
	/// TVGN_ROOT 0, NEXT 1, PREVIOUS 2, PARENT 3, CHILD 4 and CARET 9 (the selected item).
	/// </summary>
	internal static int NextTreeItem(Window window, uint code, int item)
	{
		TreeItem current = HandleObject<TreeItem>(item);
		switch (code)
		{
			case 3U:
				return current?.Parent ?? 0;
			case 9U:
				return Math.Max(window.Selected, 0);
			case 0U:
			case 4U:
			{
				int parent = (code == 0U) ? 0 : item;
				return window.TreeItems.Find(handle => ((TreeItem)handles[handle]).Parent == parent);
			}
			case 1U:
			case 2U:
			{
				if (current == null)
				{
					return 0;
				}
				List<int> siblings = window.TreeItems.FindAll(handle => ((TreeItem)handles[handle]).Parent == current.Parent);
				int position = siblings.IndexOf(item) + ((code == 1U) ? 1 : -1);
				return (position >= 0 && position < siblings.Count) ? siblings[position] : 0;
			}
			default:
				return 0;
		}
	}

	internal static int IsDialogMessageW(int hDlg, tagMSG* lpMsg)
	{
		int target = *(int*)lpMsg;
		for (int handle = target; handle != 0; handle = HandleObject<Window>(handle)?.Parent ?? 0)
		{
			if (handle == hDlg)
			{
				SendMessageCore(target, *(uint*)((nint)lpMsg + 4), *(uint*)((nint)lpMsg + 8), *(int*)((nint)lpMsg + 12));
				return 1;
			}
		}
		return 0;
	}

	internal static uint SetTimer(int hWnd, uint nIDEvent, uint uElapse, void* lpTimerFunc)
	{
		Window window = HandleObject<Window>(hWnd);
		if (window == null)
		{
			return 0U;
		}
		window.Timers.Add(nIDEvent);
		return nIDEvent;
	}

	internal static int KillTimer(int hWnd, uint uIDEvent)
	{
		return (HandleObject<Window>(hWnd)?.Timers.Remove(uIDEvent) == true) ? 1 : 0;
	}

	internal static int ScreenToClient(int hWnd, tagPOINT* lpPoint)
	{
		Window window = HandleObject<Window>(hWnd);
		if (window == null)
		{
			return 0;
		}
		lpPoint->x -= window.Left;
		lpPoint->y -= window.Top;
		return 1;
	}

	internal static int GetWindowRect(int hWnd, tagRECT* lpRect)
	{
		Window window = HandleObject<Window>(hWnd);
		if (window == null)
		{
			return 0;
		}
		int* rect = (int*)lpRect;
		rect[0] = window.Left;
		rect[1] = window.Top;
		rect[2] = window.Right;
		rect[3] = window.Bottom;
		return 1;
	}

	internal static int CopyRect(tagRECT* lprcDst, tagRECT* lprcSrc)
	{
		*(Int128*)lprcDst = *(Int128*)lprcSrc;
		return 1;
	}

	/// <summary>
	/// The point is in the parent's client coordinates; the first child whose rectangle holds it wins, else the
	/// parent itself while the point lies inside it.
	/// </summary>
	internal static int ChildWindowFromPoint(int hWndParent, tagPOINT point)
	{
		Window parent = HandleObject<Window>(hWndParent);
		if (parent == null || point.x < 0 || point.y < 0 || point.x >= parent.Right - parent.Left || point.y >= parent.Bottom - parent.Top)
		{
			return 0;
		}
		for (int handle = 1; handle < handles.Count; handle++)
		{
			if (handles[handle] is Window child && child.Parent == hWndParent && point.x + parent.Left >= child.Left && point.x + parent.Left < child.Right && point.y + parent.Top >= child.Top && point.y + parent.Top < child.Bottom)
			{
				return handle;
			}
		}
		return hWndParent;
	}

	internal static int SetCapture(int hWnd)
	{
		int previous = captureWindow;
		captureWindow = hWnd;
		return previous;
	}

	internal static int LoadCursorW(int hInstance, int lpCursorName)
	{
		if (!systemCursors.TryGetValue(lpCursorName, out int cursor))
		{
			cursor = systemCursors[lpCursorName] = NewHandle(new GdiObject());
		}
		return cursor;
	}

	internal static int SetCursor(int hCursor)
	{
		int previous = currentCursor;
		currentCursor = hCursor;
		return previous;
	}

	internal static int CreatePopupMenu()
	{
		return NewHandle(new List<(uint Flags, uint Id, string Text)>());
	}

	internal static int AppendMenuW(int hMenu, uint uFlags, uint uIDNewItem, char* lpNewItem)
	{
		List<(uint Flags, uint Id, string Text)> items = HandleObject<List<(uint, uint, string)>>(hMenu);
		if (items == null)
		{
			return 0;
		}
		items.Add((uFlags, uIDNewItem, (lpNewItem != null) ? new string(lpNewItem) : ""));
		return 1;
	}

	/// <summary>
	/// MF_BYPOSITION (0x400) removes the item at that position, otherwise the item with that command id.
	/// </summary>
	internal static int RemoveMenu(int hMenu, uint uPosition, uint uFlags)
	{
		List<(uint Flags, uint Id, string Text)> items = HandleObject<List<(uint, uint, string)>>(hMenu);
		int index = (items == null) ? -1 : (((uFlags & 1024U) != 0U) ? (int)uPosition : items.FindIndex(item => item.Id == uPosition));
		if (index < 0 || index >= items.Count)
		{
			return 0;
		}
		items.RemoveAt(index);
		return 1;
	}

	internal static int GetMenuItemCount(int hMenu)
	{
		return HandleObject<List<(uint, uint, string)>>(hMenu)?.Count ?? -1;
	}

	internal static int SetMenu(int hWnd, HMENU__* hMenu)
	{
		Window window = HandleObject<Window>(hWnd);
		if (window == null)
		{
			return 0;
		}
		window.Menu = (int)hMenu;
		return 1;
	}

	internal static int GetMenu(int hWnd)
	{
		return HandleObject<Window>(hWnd)?.Menu ?? 0;
	}

	internal static HFONT__* CreateFontIndirectW(tagLOGFONTW* lplf)
	{
		return (HFONT__*)NewHandle(new GdiObject { Data = new ReadOnlySpan<byte>(lplf, 92).ToArray() });
	}

	/// <summary>
	/// Copies at most nCount bytes of what the object holds; a bitmap or icon without resource data holds none.
	/// </summary>
	internal static int GetObjectW(int h, int nCount, void* lpObject)
	{
		byte[] data = HandleObject<GdiObject>(h)?.Data;
		if (data == null)
		{
			return 0;
		}
		int count = Math.Min(nCount, data.Length);
		new ReadOnlySpan<byte>(data, 0, count).CopyTo(new Span<byte>(lpObject, count));
		return count;
	}

	internal static HICON__* LoadIconW(HINSTANCE__* hInstance, uint lpIconName)
	{
		return (HandleObject<Module>((nint)hInstance) != null) ? (HICON__*)NewHandle(new GdiObject()) : null;
	}

	internal static HBITMAP__* LoadBitmapW(HINSTANCE__* hInstance, uint lpBitmapName)
	{
		return (HandleObject<Module>((nint)hInstance) != null) ? (HBITMAP__*)NewHandle(new GdiObject()) : null;
	}

	internal static HINSTANCE__* GetModuleHandleW(char* lpModuleName)
	{
		string name = new string(lpModuleName);
		int handle = handles.FindIndex(value => value is Module module && string.Equals(module.Name, name, StringComparison.OrdinalIgnoreCase));
		return (HINSTANCE__*)Math.Max(handle, 0);
	}

	internal static HINSTANCE__* LoadLibraryW(char* lpLibFileName)
	{
		HINSTANCE__* loaded = GetModuleHandleW(lpLibFileName);
		if (loaded != null)
		{
			HandleObject<Module>((nint)loaded).References++;
			return loaded;
		}
		return (HINSTANCE__*)NewHandle(new Module { Name = new string(lpLibFileName), References = 1 });
	}

	internal static int FreeLibrary(uint hLibModule)
	{
		Module module = HandleObject<Module>((nint)hLibModule);
		if (module == null)
		{
			return 0;
		}
		if (--module.References == 0)
		{
			handles[(int)hLibModule] = null;
		}
		return 1;
	}

	internal static uint SuspendThread(int hThread)
	{
		ThreadState thread = HandleObject<ThreadState>(hThread);
		return (thread != null) ? thread.SuspendCount++ : uint.MaxValue;
	}

	internal static int WSAGetLastError()
	{
		return lastSocketError;
	}

	/// <summary>
	/// NIM_ADD (0) and NIM_DELETE (2) on the icon named by hWnd (+4) and uID (+8) of the 32-bit NOTIFYICONDATAW.
	/// </summary>
	internal static int Shell_NotifyIconW(uint dwMessage, void* lpData)
	{
		(int, int) icon = (*(int*)((nint)lpData + 4), *(int*)((nint)lpData + 8));
		return (dwMessage == 0U ? trayIcons.Add(icon) : dwMessage == 2U && trayIcons.Remove(icon)) ? 1 : 0;
	}

	internal static int GetComputerNameW(char* lpBuffer, uint* nSize)
	{
		string name = Environment.MachineName;
		if (name.Length >= *nSize)
		{
			*nSize = (uint)name.Length + 1U;
			return 0;
		}
		name.AsSpan().CopyTo(new Span<char>(lpBuffer, name.Length));
		lpBuffer[name.Length] = '\0';
		*nSize = (uint)name.Length;
		return 1;
	}

	internal static char* timeText = (char*)NativeMemory.AllocZeroed(26U * sizeof(char));

	/// <summary>
	/// The C runtime's "Www Mmm dd hh:mm:ss yyyy\n" in local time; NULL before 1970.
	/// </summary>
	internal static char* _wctime64(long* time)
	{
		if (*time < 0L)
		{
			return null;
		}
		DateTime local = DateTimeOffset.FromUnixTimeSeconds(*time).LocalDateTime;
		string text = string.Format(CultureInfo.InvariantCulture, "{0:ddd MMM} {1,2} {0:HH:mm:ss yyyy}\n", local, local.Day);
		text.AsSpan().CopyTo(new Span<char>(timeText, 25));
		return timeText;
	}

	internal static int NotifyParent(int control, int code)
	{
		Window window = HandleObject<Window>(control);
		int* header = stackalloc int[45];
		header[0] = control;
		header[1] = window.Id;
		header[2] = code;
		return SendMessageCore(window.Parent, 78U, (uint)window.Id, (nint)header);
	}

	internal static void SelectRow(int list, int row)
	{
		HandleObject<Window>(list).Selected = row;
		NotifyParent(list, -101); // LVN_ITEMCHANGED
	}

	internal static void ClickButton(int parent, int id)
	{
		int button = GetDlgItem(parent, id);
		if (HandleObject<Window>(button).Enabled)
		{
			SendMessageCore(parent, 273U, (uint)id, button); // WM_COMMAND, BN_CLICKED
		}
	}
}
