// Stand-in for the MFC/ATL runtime: CString, the dialog data exchange, CWnd and control members, property
// pages and sheets, the application and its message loop. An object's handler table sits at offset 0 (the
// Slot... constants below); a message map is a list of 24-byte entries (message, notify code or command
// notification, control id or -1 for any, handler), ended by message 0. The framework calls the program only
// through these two, as MFC does; an empty slot runs the base member.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using ATL;

/// <summary>
/// Keeps MFC objects as raw memory read at fixed offsets: a handler table pointer at +0, a window
/// handle at +32 and a dialog template id at +64. A CString is an id into the strings list, which
/// has a parallel list of native text buffers. The Construct methods install a handler table, and
/// RunPageHandler and DispatchToMessageMap read from it. A property sheet's pages and active index
/// live in a dictionary keyed by the sheet's address, created on first use. RunMessageLoop calls
/// the application's PreTranslateMessage slot without checking it, so ConstructWinApp must have
/// filled that slot first.
/// </summary>
internal struct AFX_MSGMAP { }
internal struct AFX_MODULE_STATE { }
internal struct CRuntimeClass { }
internal struct CDataExchange { }
internal struct CObject { }
internal struct CWnd { }
internal struct CDialog { }
internal struct CPropertyPage { }
internal struct CPropertySheet { }
internal struct CWinThread { }
internal struct CWinApp { }
internal struct CListCtrl { }
internal struct CHeaderCtrl { }
internal struct CTreeCtrl { }
internal struct CComboBox { }
internal struct CSliderCtrl { }
internal struct CToolBar { }
internal struct CToolBarCtrl { }
internal struct CMenu { }
internal struct CGdiObject { }
internal struct CFont { }
internal struct CBitmap { }
internal struct CImageList { }
internal struct CRect { }
internal struct CPoint { }
internal struct CWaitCursor { }
internal struct CAsyncSocket { }
internal struct CSocket { }
internal struct CDllIsolationWrapperBase { }
internal struct CComCtlWrapper
{
	internal struct ImageList_ReplaceIcon_Type { }
}

namespace ATL
{
	// CString is CStringT; its base CSimpleStringT holds the text and hands out its pointer.
	internal struct CStringT { }
	internal struct CSimpleStringT { }
}

internal sealed class CUserException : Exception
{
}

internal unsafe partial class Module1
{
	internal const int SlotMessageMap = 0, SlotDataExchange = 1, SlotInitDialog = 2, SlotSetActive = 3, SlotKillActive = 4;
	internal const int SlotWizardNext = 5, SlotWizardBack = 6, SlotWizardFinish = 7;
	internal const int SlotInitApplication = 1, SlotInitInstance = 2, SlotPreTranslateMessage = 3, SlotExitInstance = 4, SlotTeardown = 5;

	internal sealed class PropertySheet
	{
		public readonly List<nint> Pages = new List<nint>();
		public int Active = -1;
	}

	internal static readonly Dictionary<nint, PropertySheet> propertySheets = new Dictionary<nint, PropertySheet>();

	internal static readonly Dictionary<int, nint> handleWrappers = new Dictionary<int, nint>();

	internal static readonly List<string> strings = new List<string> { "" };

	internal static readonly List<nint> stringBuffers = new List<nint> { (nint)NativeMemory.AllocZeroed(2U) };

	internal static readonly AFX_MODULE_STATE* moduleState = (AFX_MODULE_STATE*)NativeMemory.AllocZeroed(16U);

	internal static readonly CRuntimeClass* objectRuntimeClass = (CRuntimeClass*)NativeMemory.AllocZeroed(32U);

	internal static readonly AFX_MSGMAP* emptyMessageMap = (AFX_MSGMAP*)NativeMemory.AllocZeroed(24U);

	/// <summary>
	/// A CString is the 4-byte id of an immutable entry here, 0 being the empty string.
	/// </summary>
	internal static int NewString(string text)
	{
		strings.Add(text);
		char* buffer = (char*)NativeMemory.AllocZeroed((nuint)(text.Length + 1) * sizeof(char));
		text.AsSpan().CopyTo(new Span<char>(buffer, text.Length));
		stringBuffers.Add((nint)buffer);
		return strings.Count - 1;
	}

	internal static string StringOf(void* cString)
	{
		return strings[*(int*)cString];
	}

	internal static CStringT* StringAssign(CStringT* target, CStringT* source)
	{
		*(int*)target = *(int*)source;
		return target;
	}

	internal static CStringT* StringAppend(CStringT* target, CSimpleStringT* source)
	{
		*(int*)target = NewString(StringOf(target) + StringOf(source));
		return target;
	}

	internal static int StringCompare(CStringT* cString, char* psz)
	{
		return Math.Sign(string.CompareOrdinal(StringOf(cString), new string(psz)));
	}

	internal static char* SimpleStringGetString(CSimpleStringT* cString)
	{
		return (char*)stringBuffers[*(int*)cString];
	}

	internal static char* FindWideSubstring(char* _Str, char* _SubStr)
	{
		int found = new string(_Str).IndexOf(new string(_SubStr), StringComparison.Ordinal);
		return (found < 0) ? null : _Str + found;
	}

	internal static AFX_MODULE_STATE* AfxGetModuleState()
	{
		return moduleState;
	}

	internal static HINSTANCE__* AfxFindResourceHandle(uint lpszName, uint lpszType)
	{
		return (HINSTANCE__*)(*(int*)((nuint)moduleState + 12U));
	}

	internal static CRuntimeClass* GetObjectRuntimeClass()
	{
		return objectRuntimeClass;
	}

	/// <summary>
	/// Entries come four values each: message, code, id, handler.
	/// </summary>
	internal static AFX_MSGMAP* BuildMessageMap(params nint[] entries)
	{
		if (entries.Length == 0)
		{
			return emptyMessageMap;
		}
		int* map = (int*)NativeMemory.AllocZeroed((nuint)(entries.Length / 4 + 1) * 24U);
		for (int index = 0; index < entries.Length / 4; index++)
		{
			int* entry = map + index * 6;
			entry[0] = (int)entries[index * 4];
			entry[1] = (int)entries[index * 4 + 1];
			entry[2] = (int)entries[index * 4 + 2];
			*(nint*)(entry + 4) = entries[index * 4 + 3];
		}
		return (AFX_MSGMAP*)map;
	}

	/// <summary>
	/// The CDialog / CPropertyPage base: keeps the template id at +64 and installs the class's handler table.
	/// </summary>
	internal static void ConstructDialog(void* dialog, int templateId, params nint[] handlers)
	{
		nint* table = (nint*)NativeMemory.AllocZeroed(8U, (nuint)sizeof(nint));
		handlers.AsSpan().CopyTo(new Span<nint>(table, handlers.Length));
		*(nint**)dialog = table;
		*(int*)((nint)dialog + 64) = templateId;
	}

	internal static void ConstructPropertyPage(void* page, int templateId, params nint[] handlers)
	{
		ConstructDialog(page, templateId, handlers);
	}

	/// <summary>
	/// The CWinApp base: installs the handlers, gives the thread its handle (+44) and records the application
	/// in the module state (+4).
	/// </summary>
	internal static void ConstructWinApp(CWinApp* app, params nint[] handlers)
	{
		ConstructDialog(app, 0, handlers);
		*(int*)((nint)app + 44) = NewHandle(new ThreadState());
		*(int*)((nuint)moduleState + 4U) = NewHandle((object)(nint)app);
	}

	internal static nint HandlerOf(void* obj, int slot)
	{
		return (*(nint**)obj == null) ? 0 : (*(nint**)obj)[slot];
	}

	internal static int RunPageHandler(void* page, int slot)
	{
		nint handler = HandlerOf(page, slot);
		if (handler != 0)
		{
			return ((delegate*<void*, int>)handler)(page);
		}
		switch (slot)
		{
			case SlotInitDialog:
				return DialogOnInitDialog((CDialog*)page);
			case SlotSetActive:
				return PropertyPageOnSetActive((CPropertyPage*)page);
			case SlotKillActive:
				return PropertyPageOnKillActive((CPropertyPage*)page);
			case SlotWizardBack:
				return PropertyPageOnWizardBack((CPropertyPage*)page);
			case SlotWizardNext:
				return PropertyPageOnWizardNext((CPropertyPage*)page);
			default:
				return 1;
		}
	}

	internal static void AttachWindow(void* obj, int hWnd)
	{
		*(int*)((nint)obj + 32) = hWnd;
		HandleObject<Window>(hWnd).Object = (nint)obj;
	}

	internal static int UpdateData(void* dialog, int saveAndValidate)
	{
		nint exchange = HandlerOf(dialog, SlotDataExchange);
		if (exchange == 0)
		{
			return 1;
		}
		nint* pDX = stackalloc nint[2];
		pDX[0] = saveAndValidate;
		pDX[1] = (nint)dialog;
		try
		{
			((delegate*<void*, CDataExchange*, void>)exchange)(dialog, (CDataExchange*)pDX);
			return 1;
		}
		catch (CUserException)
		{
			return 0;
		}
	}

	internal static int DialogHandleOf(CDataExchange* pDX)
	{
		return *(int*)(((nint*)pDX)[1] + 32);
	}

	internal static void DDX_Control(CDataExchange* pDX, int nIDC, CWnd* rControl)
	{
		if (*(int*)((nint)rControl + 32) == 0)
		{
			AttachWindow(rControl, GetDlgItem(DialogHandleOf(pDX), nIDC));
		}
	}

	internal static void DDX_Text(CDataExchange* pDX, int nIDC, CStringT* value)
	{
		Window control = HandleObject<Window>(GetDlgItem(DialogHandleOf(pDX), nIDC));
		if (*(nint*)pDX != 0)
		{
			*(int*)value = NewString(control.Text);
		}
		else
		{
			control.Text = StringOf(value);
		}
	}

	internal static void DDV_MaxChars(CDataExchange* pDX, CStringT* value, int nChars)
	{
		if (*(nint*)pDX != 0 && StringOf(value).Length > nChars)
		{
			// Only the exception is thrown. MFC's DDV_MaxChars first shows a message box about the
			// over-long text before it fails the exchange.
			throw new CUserException();
		}
	}

	internal static int DialogOnInitDialog(CDialog* dialog)
	{
		UpdateData(dialog, 0);
		return 1;
	}

	internal static int PropertyPageOnSetActive(CPropertyPage* page)
	{
		// Always accepts and leaves the controls alone. MFC's CPropertyPage::OnSetActive calls
		// UpdateData(FALSE) on every activation after the first, so a page shown again here keeps
		// whatever its controls last held.
		return 1;
	}

	internal static int PropertyPageOnKillActive(CPropertyPage* page)
	{
		return UpdateData(page, 1);
	}

	internal static int PropertyPageOnWizardBack(CPropertyPage* page)
	{
		return 0;
	}

	internal static int PropertyPageOnWizardNext(CPropertyPage* page)
	{
		return 0;
	}

	internal static int CreateDialogWindow(CDialog* dialog, int parent)
	{
		AttachWindow(dialog, CreateChildWindow(parent, *(int*)((nint)dialog + 64)));
		return RunPageHandler(dialog, SlotInitDialog);
	}

	internal static PropertySheet SheetOf(CPropertySheet* sheet)
	{
		if (!propertySheets.TryGetValue((nint)sheet, out PropertySheet state))
		{
			state = propertySheets[(nint)sheet] = new PropertySheet();
		}
		return state;
	}

	internal static void AddPropertySheetPage(CPropertySheet* sheet, CObject* page)
	{
		SheetOf(sheet).Pages.Add((nint)page);
	}

	internal static int CreatePropertySheet(CPropertySheet* sheet, int parent)
	{
		AttachWindow(sheet, CreateChildWindow(parent, 0));
		return PropertySheetSetActivePage(sheet, 0);
	}

	/// <summary>
	/// SetActivePage: refuses an index outside the sheet or a page whose OnKillActive says no, creates the page's
	/// window on its first showing, then runs OnSetActive; the page already shown is shown again.
	/// </summary>
	internal static int PropertySheetSetActivePage(CPropertySheet* sheet, int nPage)
	{
		PropertySheet state = SheetOf(sheet);
		if (nPage < 0 || nPage >= state.Pages.Count)
		{
			return 0;
		}
		if (state.Active >= 0 && RunPageHandler((void*)state.Pages[state.Active], SlotKillActive) == 0)
		{
			return 0;
		}
		void* page = (void*)state.Pages[nPage];
		state.Active = nPage;
		if (*(int*)((nint)page + 32) == 0)
		{
			AttachWindow(page, CreateChildWindow(*(int*)((nint)sheet + 32), *(int*)((nint)page + 64)));
			RunPageHandler(page, SlotInitDialog);
		}
		RunPageHandler(page, SlotSetActive);
		return 1;
	}

	/// <summary>
	/// PSBTN_BACK 0, PSBTN_NEXT 1, PSBTN_FINISH 2. The page's handler answers -1 to stay, a dialog id to go to
	/// that page, or 0 to go to the adjacent page unless it moved the sheet itself.
	/// </summary>
	internal static void PressWizardButton(CPropertySheet* sheet, int button)
	{
		PropertySheet state = SheetOf(sheet);
		int before = state.Active;
		int result = RunPageHandler((void*)state.Pages[before], (button == 0) ? SlotWizardBack : ((button == 1) ? SlotWizardNext : SlotWizardFinish));
		if (result == 0 && state.Active == before)
		{
			PropertySheetSetActivePage(sheet, (button == 0) ? (before - 1) : (before + 1));
		}
		else if (result != 0 && result != -1)
		{
			int target = state.Pages.FindIndex(page => *(int*)(page + 64) == result);
			if (target >= 0)
			{
				PropertySheetSetActivePage(sheet, target);
			}
		}
	}

	/// <summary>
	/// The window procedure of an object: its message map first, then CDialog's OnOK (IDOK, UpdateData) and
	/// OnCancel (IDCANCEL), which close the dialog.
	/// </summary>
	internal static int DispatchToMessageMap(int hWnd, Window window, uint msg, uint wParam, nint lParam)
	{
		void* obj = (void*)window.Object;
		if (obj == null || HandlerOf(obj, SlotMessageMap) == 0)
		{
			return 0;
		}
		for (int* entry = (int*)((delegate*<void*, AFX_MSGMAP*>)HandlerOf(obj, SlotMessageMap))(obj); entry[0] != 0; entry += 6)
		{
			void* handler = *(void**)(entry + 4);
			int result = 0;
			if ((uint)entry[0] != msg)
			{
				continue;
			}
			if (msg == 78U) // WM_NOTIFY; tagNMHDR in its 32-bit layout: idFrom +4, code +8
			{
				uint id = *(uint*)(lParam + 4);
				if (entry[1] == *(int*)(lParam + 8) && entry[2] == -1)
				{
					return (((delegate*<void*, uint, tagNMHDR*, int*, int>)handler)(obj, id, (tagNMHDR*)lParam, &result) != 0) ? result : 0;
				}
				if (entry[1] == *(int*)(lParam + 8) && (uint)entry[2] == id)
				{
					((delegate*<void*, tagNMHDR*, int*, void>)handler)(obj, (tagNMHDR*)lParam, &result);
					return result;
				}
			}
			else if (msg == 273U) // WM_COMMAND
			{
				if ((uint)entry[2] == (wParam & 65535U) && (uint)entry[1] == (wParam >> 16))
				{
					((delegate*<void*, void>)handler)(obj);
					return 0;
				}
			}
			else if (msg == 32U) // WM_SETCURSOR
			{
				return ((delegate*<void*, CWnd*, uint, uint, int>)handler)(obj, WndFromHandle((int)wParam), (uint)lParam & 65535U, ((uint)lParam >> 16) & 65535U);
			}
			else
			{
				return ((delegate*<void*, uint, int, int>)handler)(obj, wParam, (int)lParam);
			}
		}
		// MFC's OnOK and OnCancel end the dialog through EndDialog with IDOK or IDCANCEL as its
		// result. This stub destroys the window instead and records no result.
		if (msg == 273U && (wParam == 2U || (wParam == 1U && UpdateData(obj, 1) != 0)))
		{
			DestroyWindow(hWnd);
		}
		return 0;
	}

	/// <summary>
	/// CWinThread::Run without a user: each queued message goes through the application's PreTranslateMessage
	/// and, when that leaves it, to its window; it returns once nothing is queued.
	/// </summary>
	internal static void RunMessageLoop(CWinApp* app)
	{
		int* msg = stackalloc int[7];
		while (messageQueue.Count != 0)
		{
			(int window, uint message, uint wParam, int lParam) = messageQueue.Dequeue();
			msg[0] = window;
			msg[1] = (int)message;
			msg[2] = (int)wParam;
			msg[3] = lParam;
			if (((delegate*<void*, tagMSG*, int>)HandlerOf(app, SlotPreTranslateMessage))(app, (tagMSG*)msg) == 0)
			{
				SendMessageCore(window, message, wParam, lParam);
			}
		}
	}

	internal static int WinAppInitApplication(CWinApp* app)
	{
		return 1;
	}

	internal static int WinAppExitInstance(CWinApp* app)
	{
		return 0;
	}

	internal static void WinAppTeardown(CWinApp* app)
	{
		*(int*)((nuint)moduleState + 4U) = 0;
	}

	internal static int WinThreadPreTranslateMessage(CWinThread* thread, tagMSG* pMsg)
	{
		// Always leaves the message to its window. MFC's CWinThread::PreTranslateMessage instead
		// walks the target window and its parents, giving each a chance to translate the message.
		return 0;
	}

	internal static nint WrapperOf(int handle, int handleOffset)
	{
		if (handle == 0)
		{
			return 0;
		}
		if (!handleWrappers.TryGetValue(handle, out nint wrapper))
		{
			wrapper = handleWrappers[handle] = (nint)NativeMemory.AllocZeroed(84U);
			*(int*)(wrapper + handleOffset) = handle;
		}
		return wrapper;
	}

	internal static CWnd* WndFromHandle(int hWnd)
	{
		Window window = HandleObject<Window>(hWnd);
		if (window == null)
		{
			return null;
		}
		if (window.Object == 0)
		{
			window.Object = WrapperOf(hWnd, 32);
		}
		return (CWnd*)window.Object;
	}

	internal static Window WindowOf(void* wnd)
	{
		return HandleObject<Window>(*(int*)((nint)wnd + 32));
	}

	internal static CWnd* WndGetDlgItem(CWnd* wnd, int nID)
	{
		return WndFromHandle(GetDlgItem(*(int*)((nint)wnd + 32), nID));
	}

	internal static int WndEnableWindow(CWnd* wnd, int bEnable)
	{
		Window window = WindowOf(wnd);
		int wasDisabled = window.Enabled ? 0 : 1;
		window.Enabled = bEnable != 0;
		return wasDisabled;
	}

	internal static uint WndIsDlgButtonChecked(CWnd* wnd, int nIDButton)
	{
		return (uint)HandleObject<Window>(GetDlgItem(*(int*)((nint)wnd + 32), nIDButton)).Check;
	}

	internal static void WndCheckDlgButton(CWnd* wnd, int nIDButton, uint nCheck)
	{
		HandleObject<Window>(GetDlgItem(*(int*)((nint)wnd + 32), nIDButton)).Check = (int)nCheck;
	}

	internal static int ButtonGetCheck(CWnd* button)
	{
		return WindowOf(button).Check;
	}

	internal static int WndGetDlgCtrlID(CWnd* wnd)
	{
		return (wnd == null) ? 0 : (WindowOf(wnd)?.Id ?? 0);
	}

	internal static int WndDefault(CWnd* wnd)
	{
		// Returns 0 without handling anything. MFC's CWnd::Default passes the current message on
		// to the default window procedure.
		return 0;
	}

	internal static CHeaderCtrl* ListCtrlGetHeaderCtrl(CListCtrl* list)
	{
		return (CHeaderCtrl*)WndFromHandle(GetDlgItem(*(int*)((nint)list + 32), 0));
	}

	internal static void SliderCtrlSetRange(CSliderCtrl* slider, int nMin, int nMax, int bRedraw)
	{
		Window window = WindowOf(slider);
		window.RangeMinimum = nMin;
		window.RangeMaximum = nMax;
	}

	internal static void SliderCtrlSetSelection(CSliderCtrl* slider, int nMin, int nMax)
	{
		Window window = WindowOf(slider);
		window.SelectionStart = nMin;
		window.SelectionEnd = nMax;
	}

	/// <summary>
	/// CTreeCtrl::SetItem, honouring TVIF_IMAGE (2) and TVIF_SELECTEDIMAGE (32) of the mask.
	/// </summary>
	internal static int TreeCtrlSetItem(CTreeCtrl* tree, _TREEITEM* hItem, uint nMask, int lpszItem, int nImage, int nSelectedImage, uint nState, uint nStateMask, int lParam)
	{
		TreeItem item = HandleObject<TreeItem>((nint)hItem);
		if (item == null || item.Window != *(int*)((nint)tree + 32))
		{
			return 0;
		}
		if ((nMask & 2U) != 0U)
		{
			item.Image = nImage;
		}
		if ((nMask & 32U) != 0U)
		{
			item.SelectedImage = nSelectedImage;
		}
		return 1;
	}

	internal static CImageList* ImageListFromHandle(int hImageList)
	{
		return (CImageList*)WrapperOf(hImageList, 4);
	}

	internal static CMenu* MenuFromHandle(int hMenu)
	{
		return (CMenu*)WrapperOf(hMenu, 4);
	}

	internal static CGdiObject* GdiObjectFromHandle(void* hObject)
	{
		return (CGdiObject*)WrapperOf((int)hObject, 4);
	}

	internal static int MenuAttach(CMenu* menu, int hMenu)
	{
		*(int*)((nint)menu + 4) = hMenu;
		return (hMenu != 0) ? 1 : 0;
	}

	internal static int GdiObjectAttach(CGdiObject* gdiObject, void* hObject)
	{
		*(int*)((nint)gdiObject + 4) = (int)hObject;
		return (hObject != null) ? 1 : 0;
	}

	/// <summary>
	/// CToolBar::LoadToolBar: there are no toolbar resources here, so it only checks that the toolbar has its window.
	/// </summary>
	internal static int ToolBarLoadToolBar(CToolBar* toolBar, char* lpszResourceName)
	{
		return (WindowOf(toolBar) != null) ? 1 : 0;
	}

	internal static void BeginWaitCursor(int application)
	{
		if (HandleObject<object>(application) != null)
		{
			SetCursor(LoadCursorW(0, 32514)); // IDC_WAIT
		}
	}

	/// <summary>
	/// CAsyncSocket::Create on a real socket (SOCK_STREAM 1, else datagram), its handle kept at +4; a failure
	/// leaves winsock's error code for WSAGetLastError.
	/// </summary>
	internal static int AsyncSocketCreate(CAsyncSocket* socket, uint nSocketPort, int nSocketType, int lEvent, char* lpszSocketAddress)
	{
		// lEvent is ignored. MFC's Create also registers the socket for the requested network
		// events through AsyncSelect, so this stub produces no OnReceive, OnAccept or similar
		// notifications.
		Socket created = new Socket(AddressFamily.InterNetwork, (nSocketType == 1) ? SocketType.Stream : SocketType.Dgram, ProtocolType.Unspecified);
		try
		{
			created.Bind(new IPEndPoint((lpszSocketAddress == null) ? IPAddress.Any : IPAddress.Parse(new string(lpszSocketAddress)), (int)nSocketPort));
		}
		catch (SocketException failure)
		{
			created.Dispose();
			lastSocketError = (int)failure.SocketErrorCode;
			return 0;
		}
		*(int*)((nint)socket + 4) = NewHandle(created);
		return 1;
	}
}
