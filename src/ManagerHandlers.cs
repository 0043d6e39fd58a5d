/*
 * Holds the callbacks that the objects built in Manager.cs are given. These include the page
 * factories, each page's data exchange, message map getter and activation handlers, and the
 * application's exit, teardown and message filtering. Data exchange binds dialog control ids to
 * control objects inside each page, mostly at 84-byte steps from +136. Some kill-active handlers
 * empty those controls through the embedded window handle at +168 before the base handler runs.
 * GetChipIconIndex picks tree icons from a device's flags, type and state. The remaining methods
 * are thin wrappers that send common control messages to a handle read at +32, or use a menu, GDI
 * or image list handle at +4.
 */
using System;
using System.Runtime.InteropServices;
using ATL;

internal partial class Module1
{
	internal unsafe static AFX_MSGMAP* GetMyComputerMessageMap(CPropPageMyComputer* page)
	{
		return GetMyComputerThisMessageMap();
	}

	internal unsafe static int OnMyComputerKillActive(CPropPageMyComputer* page)
	{
		return PropertyPageOnKillActive((CPropertyPage*)page);
	}

	internal unsafe static CObject* CreateVxdPage()
	{
		CPropPageVxd* ptr = (CPropPageVxd*)@new(136U);
		bool constructed = false;
		CPropPageVxd* page;
		try
		{
			page = (ptr != null) ? ConstructVxdPage(ptr) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeMemory, ptr);
			}
		}
		return (CObject*)page;
	}

	/// <summary>
	/// Each runtime class getter in this file returns GetObjectRuntimeClass's result.
	/// </summary>
	internal unsafe static CRuntimeClass* GetVxdPageRuntimeClass()
	{
		return GetObjectRuntimeClass();
	}

	/// <summary>
	/// The Vxd page binds no controls, so its data exchange does nothing.
	/// </summary>
	internal unsafe static void DoVxdPageDataExchange(CPropPageVxd* page, CDataExchange* pDX)
	{
	}

	internal unsafe static AFX_MSGMAP* GetVxdPageMessageMap(CPropPageVxd* page)
	{
		return GetVxdPageThisMessageMap();
	}

	internal unsafe static CObject* CreateAdapterPage()
	{
		CPropPageAdapter* ptr = (CPropPageAdapter*)@new(136U);
		bool constructed = false;
		CPropPageAdapter* page;
		try
		{
			page = (ptr != null) ? ConstructAdapterPage(ptr) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeMemory, ptr);
			}
		}
		return (CObject*)page;
	}

	internal unsafe static CRuntimeClass* GetAdapterPageRuntimeClass()
	{
		return GetObjectRuntimeClass();
	}

	internal unsafe static void DoAdapterPageDataExchange(CPropPageAdapter* page, CDataExchange* pDX)
	{
	}

	internal unsafe static AFX_MSGMAP* GetAdapterPageMessageMap(CPropPageAdapter* page)
	{
		return GetAdapterPageThisMessageMap();
	}

	internal unsafe static int OnAdapterPageKillActive(CPropPageAdapter* page)
	{
		return PropertyPageOnKillActive((CPropertyPage*)page);
	}

	internal unsafe static CObject* CreateEventsPage()
	{
		// 220 bytes is the 136-byte page plus one 84-byte control object at +136.
		CPropPageEvents* ptr = (CPropPageEvents*)@new(220U);
		bool constructed = false;
		CPropPageEvents* page;
		try
		{
			page = (ptr != null) ? ConstructEventsPage(ptr) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeMemory, ptr);
			}
		}
		return (CObject*)page;
	}

	internal unsafe static CRuntimeClass* GetEventsPageRuntimeClass()
	{
		return GetObjectRuntimeClass();
	}

	internal unsafe static void DoEventsPageDataExchange(CPropPageEvents* page, CDataExchange* pDX)
	{
		// Binds control 1386 to the object at +136. Its window handle then lies at 136 + 32 =
		// +168, which the kill-active handler sends to.
		DDX_Control(pDX, 1386, (CWnd*)((nuint)page + (nuint)136U));
	}

	internal unsafe static AFX_MSGMAP* GetEventsPageMessageMap(CPropPageEvents* page)
	{
		return GetEventsPageThisMessageMap();
	}

	internal unsafe static int OnEventsPageKillActive(CPropPageEvents* page)
	{
		// 4100 is LVM_GETITEMCOUNT; the list is cleared only when it holds items.
		if (SendMessageW(*(int*)((nuint)page + (nuint)168U), 4100U, 0U, 0) != 0)
		{
			// 4105 is LVM_DELETEALLITEMS, and 4124 is LVM_DELETECOLUMN with index 0, which removes
			// the first column.
			SendMessageW(*(int*)((nuint)page + (nuint)168U), 4105U, 0U, 0);
			SendMessageW(*(int*)((nuint)page + (nuint)168U), 4124U, 0U, 0);
		}
		return PropertyPageOnKillActive((CPropertyPage*)page);
	}

	internal unsafe static CObject* CreateChannelPage()
	{
		CPropPageChannel* ptr = (CPropPageChannel*)@new(136U);
		bool constructed = false;
		CPropPageChannel* page;
		try
		{
			page = (ptr != null) ? ConstructChannelPage(ptr) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeMemory, ptr);
			}
		}
		return (CObject*)page;
	}

	internal unsafe static CRuntimeClass* GetChannelPageRuntimeClass()
	{
		return GetObjectRuntimeClass();
	}

	internal unsafe static void DoChannelPageDataExchange(CPropPageChannel* page, CDataExchange* pDX)
	{
	}

	internal unsafe static AFX_MSGMAP* GetChannelPageMessageMap(CPropPageChannel* page)
	{
		return GetChannelPageThisMessageMap();
	}

	internal unsafe static CObject* CreateChannel2Page()
	{
		// 1144 bytes is 136 + 12 × 84, room for the twelve control objects bound below.
		CPropPageChannel2* ptr = (CPropPageChannel2*)@new(1144U);
		bool constructed = false;
		CPropPageChannel2* page;
		try
		{
			page = (ptr != null) ? ConstructChannel2Page(ptr) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeMemory, ptr);
			}
		}
		return (CObject*)page;
	}

	internal unsafe static CRuntimeClass* GetChannel2PageRuntimeClass()
	{
		return GetObjectRuntimeClass();
	}

	internal unsafe static void DoChannel2PageDataExchange(CPropPageChannel2* page, CDataExchange* pDX)
	{
		// The ids do not follow the order of the offsets. Each object starts 84 bytes after the
		// previous one, from +136 to +1060.
		DDX_Control(pDX, 1218, (CWnd*)((nuint)page + (nuint)136U));
		DDX_Control(pDX, 1217, (CWnd*)((nuint)page + (nuint)220U));
		DDX_Control(pDX, 1215, (CWnd*)((nuint)page + (nuint)304U));
		DDX_Control(pDX, 1224, (CWnd*)((nuint)page + (nuint)388U));
		DDX_Control(pDX, 1223, (CWnd*)((nuint)page + (nuint)472U));
		DDX_Control(pDX, 1222, (CWnd*)((nuint)page + (nuint)556U));
		DDX_Control(pDX, 1221, (CWnd*)((nuint)page + (nuint)640U));
		DDX_Control(pDX, 1216, (CWnd*)((nuint)page + (nuint)724U));
		DDX_Control(pDX, 1226, (CWnd*)((nuint)page + (nuint)808U));
		DDX_Control(pDX, 1225, (CWnd*)((nuint)page + (nuint)892U));
		DDX_Control(pDX, 1220, (CWnd*)((nuint)page + (nuint)976U));
		DDX_Control(pDX, 1219, (CWnd*)((nuint)page + (nuint)1060U));
	}

	internal unsafe static AFX_MSGMAP* GetChannel2PageMessageMap(CPropPageChannel2* page)
	{
		return GetChannel2PageThisMessageMap();
	}

	internal unsafe static CObject* CreateDevicePage()
	{
		CPropPageDevice* ptr = (CPropPageDevice*)@new(136U);
		bool constructed = false;
		CPropPageDevice* page;
		try
		{
			page = (ptr != null) ? ConstructDevicePage(ptr) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeMemory, ptr);
			}
		}
		return (CObject*)page;
	}

	internal unsafe static CRuntimeClass* GetDevicePageRuntimeClass()
	{
		return GetObjectRuntimeClass();
	}

	internal unsafe static void DoDevicePageDataExchange(CPropPageDevice* page, CDataExchange* pDX)
	{
	}

	internal unsafe static AFX_MSGMAP* GetDevicePageMessageMap(CPropPageDevice* page)
	{
		return GetDevicePageThisMessageMap();
	}

	internal unsafe static void FillDeviceStrings(CPropPageDevice* page, TheDevice_t* theDev, CStringT* @string)
	{
		// The text is the device's string at +532 followed by its string at +536. FillDeviceTree
		// calls this only after the one at +532 tested nonzero.
		StringAssign(@string, (CStringT*)((nuint)theDev + (nuint)532U));
		StringAppend(@string, (CSimpleStringT*)((nuint)theDev + (nuint)536U));
	}

	internal unsafe static int OnDevicePageKillActive(CPropPageDevice* page)
	{
		return PropertyPageOnKillActive((CPropertyPage*)page);
	}

	internal unsafe static CObject* CreateDeviceSmartPage()
	{
		CPropPageDeviceSmart* ptr = (CPropPageDeviceSmart*)@new(220U);
		bool constructed = false;
		CPropPageDeviceSmart* page;
		try
		{
			page = (ptr != null) ? ConstructDeviceSmartPage(ptr) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeMemory, ptr);
			}
		}
		return (CObject*)page;
	}

	internal unsafe static CRuntimeClass* GetDeviceSmartPageRuntimeClass()
	{
		return GetObjectRuntimeClass();
	}

	internal unsafe static void DoDeviceSmartPageDataExchange(CPropPageDeviceSmart* page, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1427, (CWnd*)((nuint)page + (nuint)136U));
	}

	internal unsafe static AFX_MSGMAP* GetDeviceSmartPageMessageMap(CPropPageDeviceSmart* page)
	{
		return GetDeviceSmartPageThisMessageMap();
	}

	/// <summary>
	/// Builds the same concatenation as FillDeviceStrings, from +532 then +536.
	/// </summary>
	internal unsafe static void FillDeviceSmartStrings(CPropPageDeviceSmart* page, TheDevice_t* theDev, CStringT* @string)
	{
		StringAssign(@string, (CStringT*)((nuint)theDev + (nuint)532U));
		StringAppend(@string, (CSimpleStringT*)((nuint)theDev + (nuint)536U));
	}

	internal unsafe static int OnDeviceSmartPageKillActive(CPropPageDeviceSmart* page)
	{
		// 331 is CB_RESETCONTENT. It empties the combo box bound at +136, whose handle is at +168,
		// every time the page is left.
		SendMessageW(*(int*)((nuint)page + (nuint)168U), 331U, 0U, 0);
		return PropertyPageOnKillActive((CPropertyPage*)page);
	}

	internal unsafe static CObject* CreateDeviceIdentifyPage()
	{
		CPropPageDeviceIdentify* ptr = (CPropPageDeviceIdentify*)@new(220U);
		bool constructed = false;
		CPropPageDeviceIdentify* page;
		try
		{
			page = (ptr != null) ? ConstructDeviceIdentifyPage(ptr) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeMemory, ptr);
			}
		}
		return (CObject*)page;
	}

	internal unsafe static CRuntimeClass* GetDeviceIdentifyPageRuntimeClass()
	{
		return GetObjectRuntimeClass();
	}

	internal unsafe static void DoDeviceIdentifyPageDataExchange(CPropPageDeviceIdentify* page, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1350, (CWnd*)((nuint)page + (nuint)136U));
	}

	internal unsafe static AFX_MSGMAP* GetDeviceIdentifyPageMessageMap(CPropPageDeviceIdentify* page)
	{
		return GetDeviceIdentifyPageThisMessageMap();
	}

	internal unsafe static int OnDeviceIdentifyPageKillActive(CPropPageDeviceIdentify* page)
	{
		// 4608 is HDM_GETITEMCOUNT sent to the list's header, which gives the column count. On
		// failure it returns -1, and the loop below is skipped.
		int columnCount = SendMessageW(*(int*)((nuint)ListCtrlGetHeaderCtrl((CListCtrl*)((nuint)page + (nuint)136U)) + (nuint)32U), 4608U, 0U, 0);
		// 4105 removes every row before the columns are removed.
		SendMessageW(*(int*)((nuint)page + (nuint)168U), 4105U, 0U, 0);
		if (0 < columnCount)
		{
			uint remaining = (uint)columnCount;
			do
			{
				// Each LVM_DELETECOLUMN removes column 0. Three columns take three passes and
				// leave none, so the next activation can rebuild them.
				SendMessageW(*(int*)((nuint)page + (nuint)168U), 4124U, 0U, 0);
				remaining -= 1U;
			}
			while (remaining > 0U);
		}
		return PropertyPageOnKillActive((CPropertyPage*)page);
	}

	internal unsafe static CObject* CreateArraysPage()
	{
		CPropPageArrays* ptr = (CPropPageArrays*)@new(136U);
		bool constructed = false;
		CPropPageArrays* page;
		try
		{
			page = (ptr != null) ? ConstructArraysPage(ptr) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeMemory, ptr);
			}
		}
		return (CObject*)page;
	}

	internal unsafe static CRuntimeClass* GetArraysPageRuntimeClass()
	{
		return GetObjectRuntimeClass();
	}

	internal unsafe static void DoArraysPageDataExchange(CPropPageArrays* page, CDataExchange* pDX)
	{
	}

	internal unsafe static AFX_MSGMAP* GetArraysPageMessageMap(CPropPageArrays* page)
	{
		return GetArraysPageThisMessageMap();
	}

	internal unsafe static int OnArraysPageKillActive(CPropPageArrays* page)
	{
		return PropertyPageOnKillActive((CPropertyPage*)page);
	}

	internal unsafe static CObject* CreateArrayPage()
	{
		// 304 bytes is 136 + 2 × 84, for the control objects at +136 and +220.
		CPropPageArray* ptr = (CPropPageArray*)@new(304U);
		bool constructed = false;
		CPropPageArray* page;
		try
		{
			page = (ptr != null) ? ConstructArrayPage(ptr) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeMemory, ptr);
			}
		}
		return (CObject*)page;
	}

	internal unsafe static CRuntimeClass* GetArrayPageRuntimeClass()
	{
		return GetObjectRuntimeClass();
	}

	internal unsafe static void DoArrayPageDataExchange(CPropPageArray* page, CDataExchange* pDX)
	{
		// Control 1189 is the source of the notification in GetArrayPageThisMessageMap. Control
		// 1376 is the one OnArrayPageNotify enables.
		DDX_Control(pDX, 1189, (CWnd*)((nuint)page + (nuint)136U));
		DDX_Control(pDX, 1376, (CWnd*)((nuint)page + (nuint)220U));
	}

	internal unsafe static AFX_MSGMAP* GetArrayPageMessageMap(CPropPageArray* page)
	{
		return GetArrayPageThisMessageMap();
	}

	internal unsafe static int OnArrayPageKillActive(CPropPageArray* page)
	{
		return PropertyPageOnKillActive((CPropertyPage*)page);
	}

	internal unsafe static void OnArrayPageNotify(CPropPageArray* page, tagNMHDR* pNMHDR, int* pResult)
	{
		// Enables control 1376 and writes 0 to the notification result.
		WndEnableWindow(WndGetDlgItem((CWnd*)page, 1376), 1);
		*pResult = 0;
	}

	internal unsafe static CObject* CreateArraySmartPage()
	{
		// 140 bytes is the page plus the int at +136 that the kill-active handler may set.
		CPropPageArraySmart* ptr = (CPropPageArraySmart*)@new(140U);
		bool constructed = false;
		CPropPageArraySmart* page;
		try
		{
			page = (ptr != null) ? ConstructArraySmartPage(ptr) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeMemory, ptr);
			}
		}
		return (CObject*)page;
	}

	internal unsafe static CRuntimeClass* GetArraySmartPageRuntimeClass()
	{
		return GetObjectRuntimeClass();
	}

	internal unsafe static void DoArraySmartPageDataExchange(CPropPageArraySmart* page, CDataExchange* pDX)
	{
	}

	internal unsafe static AFX_MSGMAP* GetArraySmartPageMessageMap(CPropPageArraySmart* page)
	{
		return GetArraySmartPageThisMessageMap();
	}

	internal unsafe static void EnableArraySmartControl(CPropPageArraySmart* page)
	{
		// Runs on a click of control 1380 and enables check box 1381, which the kill-active
		// handler reads.
		WndEnableWindow(WndGetDlgItem((CWnd*)page, 1381), 1);
	}

	internal unsafe static int OnArraySmartPageKillActive(CPropPageArraySmart* page)
	{
		// When 1381 is checked, the int at +136 becomes -1; otherwise it keeps its earlier value.
		if (ButtonGetCheck(WndGetDlgItem((CWnd*)page, 1381)) != 0)
		{
			*(int*)((nuint)page + (nuint)136U) = -1;
		}
		return PropertyPageOnKillActive((CPropertyPage*)page);
	}

	internal unsafe static CObject* CreateArrayMbrsPage()
	{
		// 224 bytes holds the timer id at +136 followed by the 84-byte control object at +140.
		CPropPageArrayMbrs* ptr = (CPropPageArrayMbrs*)@new(224U);
		bool constructed = false;
		CPropPageArrayMbrs* page;
		try
		{
			page = (ptr != null) ? ConstructArrayMbrsPage(ptr) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeMemory, ptr);
			}
		}
		return (CObject*)page;
	}

	internal unsafe static CRuntimeClass* GetArrayMbrsPageRuntimeClass()
	{
		return GetObjectRuntimeClass();
	}

	internal unsafe static void DoArrayMbrsPageDataExchange(CPropPageArrayMbrs* page, CDataExchange* pDX)
	{
		DDX_Control(pDX, 1384, (CWnd*)((nuint)page + (nuint)140U));
	}

	internal unsafe static AFX_MSGMAP* GetArrayMbrsPageMessageMap(CPropPageArrayMbrs* page)
	{
		return GetArrayMbrsPageThisMessageMap();
	}

	internal unsafe static int OnArrayMbrsPageKillActive(CPropPageArrayMbrs* page)
	{
		// Kills the id OnArrayMbrsPageSetActive stored at +136, so the id matches only after
		// set-active has run.
		KillTimer(*(int*)((nuint)page + (nuint)32U), (uint)(*(int*)((nuint)page + (nuint)136U)));
		return PropertyPageOnKillActive((CPropertyPage*)page);
	}

	internal unsafe static int GetChipIconIndex(CTheComputer* computer, TheChip_t* theChip, uint chan, uint dev, uint* iconIdx)
	{
		// Uses the same channel and device strides as GetChipDevice but without the 184-byte
		// start, so the offsets here are chip-relative: +193 type, +704 flags, +780 state.
		TheChip_t* device = (TheChip_t*)((nint)theChip + (int)(chan * 9036U) + (int)(dev * 600U));
		uint flags = (uint)(*(int*)((nint)device + 704));
		// Bit 0 of the flags selects the type-based branch. Bit 6 selects the alternate icon in
		// both branches.
		if ((flags & 1U) != 0U)
		{
			// Uses the low four bits of the type byte. Type 1 gives icon 7 or 8, type 5 gives 5 or
			// 6, and any other type gives 3, 4 or 12.
			switch (*(byte*)((nint)device + 193) & 15)
			{
				case 1:
					*iconIdx = ((flags & 64U) == 0U) ? 7U : 8U;
					break;
				case 5:
					*iconIdx = ((flags & 64U) == 0U) ? 5U : 6U;
					break;
				default:
					// Here bit 6 wins over the state. For example, flags 0x41 with type 2 give
					// icon 4 whatever the state byte holds.
					if ((flags & 64U) != 0U)
					{
						*iconIdx = 4U;
					}
					else
					{
						*iconIdx = (*(byte*)((nint)device + 780) != 1) ? 3U : 12U;
					}
					break;
			}
		}
		else
		{
			*iconIdx = ((flags & 64U) == 0U) ? 3U : 4U;
			// Without bit 0, state 1 overrides bit 6. For example, flags 0x40 with state 1 give
			// icon 12, not 4.
			if (*(byte*)((nint)device + 780) == 1)
			{
				*iconIdx = 12U;
			}
		}
		// Always returns 1; the result is delivered through iconIdx.
		return 1;
	}

	internal unsafe static void DoSendConfigurationDataExchange(CSendConfiguration* config, CDataExchange* pDX)
	{
		// Three strings at +116, +120 and +124 are bound to edits 1351, 1354 and 1352. When
		// saving, DDV_MaxChars limits each to 99 characters.
		CStringT* ptr = (CStringT*)((nuint)config + (nuint)116U);
		DDX_Text(pDX, 1351, ptr);
		DDV_MaxChars(pDX, ptr, 99);
		CStringT* ptr2 = (CStringT*)((nuint)config + (nuint)120U);
		DDX_Text(pDX, 1354, ptr2);
		DDV_MaxChars(pDX, ptr2, 99);
		CStringT* ptr3 = (CStringT*)((nuint)config + (nuint)124U);
		DDX_Text(pDX, 1352, ptr3);
		DDV_MaxChars(pDX, ptr3, 99);
	}

	internal unsafe static AFX_MSGMAP* GetSendConfigurationMessageMap(CSendConfiguration* config)
	{
		return GetSendConfigurationThisMessageMap();
	}

	/// <summary>
	/// U1 marshals the bool result as a single byte. Equality means StringCompare returned 0.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsStringEqualTo(CStringT* str1, CStringT* str2)
	{
		return StringCompare(str1, SimpleStringGetString((CSimpleStringT*)str2)) == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsStringEqualTo(CStringT* str1, char* psz2)
	{
		return StringCompare(str1, psz2) == 0;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsStringNotEqualTo(CStringT* str1, char* psz2)
	{
		return StringCompare(str1, psz2) != 0;
	}

	internal unsafe static uint SuspendWinThread(CWinThread* thread)
	{
		// The thread object keeps its handle at +44.
		return SuspendThread(*(int*)((nuint)thread + (nuint)44U));
	}

	internal static int GetSocketLastError()
	{
		return WSAGetLastError();
	}

	internal unsafe static int CreateSocket(CSocket* socket, uint nSocketPort, int nSocketType, char* lpszSocketAddress)
	{
		// 63 requests all six socket events, FD_READ through FD_CLOSE (1+2+4+8+16+32).
		return AsyncSocketCreate((CAsyncSocket*)socket, nSocketPort, nSocketType, 63, lpszSocketAddress);
	}

	internal unsafe static HWND__* GetSafeWindowHandle(CWnd* wnd)
	{
		int handle;
		// A null wrapper gives a null handle instead of reading at +32.
		if (wnd == null)
		{
			handle = 0;
		}
		else
		{
			handle = *(int*)((nuint)wnd + (nuint)32U);
		}
		return (HWND__*)handle;
	}

	internal unsafe static void ShowWaitCursor(CWaitCursor* cursor)
	{
		BeginWaitCursor(*(int*)((nuint)AfxGetModuleState() + (nuint)4U));
	}

	internal unsafe static char* FormatWideTime(long* time)
	{
		// _wctime64 returns text in a CRT buffer that the next such call overwrites, so callers
		// must copy it first.
		return _wctime64(time);
	}

	internal unsafe static int KillWndTimer(CWnd* wnd, uint nIDEvent)
	{
		return KillTimer(*(int*)((nuint)wnd + (nuint)32U), nIDEvent);
	}

	internal unsafe static void CallDefaultWndProc(CWnd* wnd, uint nIDEvent)
	{
		WndDefault(wnd);
	}

	internal unsafe static int GetSliderPosition(CSliderCtrl* slider)
	{
		// 1024 is TBM_GETPOS.
		return SendMessageW(*(int*)((nuint)slider + (nuint)32U), 1024U, 0U, 0);
	}

	internal unsafe static void SetSliderPosition(CSliderCtrl* slider, int nPos)
	{
		// 1029 is TBM_SETPOS; wParam 1 makes the slider redraw.
		SendMessageW(*(int*)((nuint)slider + (nuint)32U), 1029U, 1U, nPos);
	}

	internal unsafe static void SetSliderFrequency(CSliderCtrl* slider, int nFreq)
	{
		// 1044 is TBM_SETTICFREQ, one tick every nFreq positions.
		SendMessageW(*(int*)((nuint)slider + (nuint)32U), 1044U, (uint)nFreq, 0);
	}

	internal unsafe static int GetHeaderItemCount(CHeaderCtrl* header)
	{
		// 4608 is HDM_GETITEMCOUNT.
		return SendMessageW(*(int*)((nuint)header + (nuint)32U), 4608U, 0U, 0);
	}

	internal unsafe static int SetListItem(CListCtrl* list, tagLVITEMW* pItem)
	{
		// 4172 is LVM_SETITEMW.
		return SendMessageW(*(int*)((nuint)list + (nuint)32U), 4172U, 0U, pItem);
	}

	internal unsafe static uint GetListItemCount(CListCtrl* list)
	{
		return (uint)SendMessageW(*(int*)((nuint)list + (nuint)32U), 4100U, 0U, 0);
	}

	internal unsafe static uint SetListExtendedStyle(CListCtrl* list, uint dwNewStyle)
	{
		// 4150 is LVM_SETEXTENDEDLISTVIEWSTYLE. With a zero mask every extended style bit follows
		// dwNewStyle, and the previous styles are returned.
		return (uint)SendMessageW(*(int*)((nuint)list + (nuint)32U), 4150U, 0U, (int)dwNewStyle);
	}

	internal unsafe static int GetComboItemCount(CComboBox* combo)
	{
		// 326 is CB_GETCOUNT.
		return SendMessageW(*(int*)((nuint)combo + (nuint)32U), 326U, 0U, 0);
	}

	internal unsafe static int FindComboString(CComboBox* combo, int nStartAfter, char* lpszString)
	{
		// 332 is CB_FINDSTRING, a case-insensitive prefix search that starts after nStartAfter; -1
		// searches from the top.
		return SendMessageW(*(int*)((nuint)combo + (nuint)32U), 332U, (uint)nStartAfter, lpszString);
	}

	internal unsafe static int AddComboString(CComboBox* combo, char* lpszString)
	{
		// 323 is CB_ADDSTRING, which returns the new item's index.
		return SendMessageW(*(int*)((nuint)combo + (nuint)32U), 323U, 0U, lpszString);
	}

	internal unsafe static void ResetComboContent(CComboBox* combo)
	{
		SendMessageW(*(int*)((nuint)combo + (nuint)32U), 331U, 0U, 0);
	}

	internal unsafe static int SetTreeItem(CTreeCtrl* tree, tagTVITEMW* pItem)
	{
		// 4415 is TVM_SETITEMW.
		return SendMessageW(*(int*)((nuint)tree + (nuint)32U), 4415U, 0U, pItem);
	}

	internal unsafe static _TREEITEM* GetRootTreeItem(CTreeCtrl* tree)
	{
		// 4362 is TVM_GETNEXTITEM; code 0 asks for the root.
		return (_TREEITEM*)SendMessageW(*(int*)((nuint)tree + (nuint)32U), 4362U, 0U, 0);
	}

	internal unsafe static _TREEITEM* GetNextTreeItem(CTreeCtrl* tree, _TREEITEM* hItem, uint nCode)
	{
		// nCode selects the relation, as the root, child and parent helpers here show.
		return (_TREEITEM*)SendMessageW(*(int*)((nuint)tree + (nuint)32U), 4362U, nCode, hItem);
	}

	internal unsafe static _TREEITEM* GetChildTreeItem(CTreeCtrl* tree, _TREEITEM* hItem)
	{
		// Code 4 asks for the first child.
		return (_TREEITEM*)SendMessageW(*(int*)((nuint)tree + (nuint)32U), 4362U, 4U, hItem);
	}

	internal unsafe static int DeleteTreeItem(CTreeCtrl* tree, _TREEITEM* hItem, uint nCode)
	{
		// 4353 is TVM_DELETEITEM with nCode as wParam.
		return SendMessageW(*(int*)((nuint)tree + (nuint)32U), 4353U, nCode, hItem);
	}

	internal unsafe static void DoMainDialogDataExchange(TheDialog* dialog, CDataExchange* pDX)
	{
		// Binds tree control 1303 to the object at +3792 that FillDeviceTree fills.
		DDX_Control(pDX, 1303, (CWnd*)((nuint)dialog + (nuint)3792U));
	}

	internal unsafe static AFX_MSGMAP* GetMainDialogMessageMap(TheDialog* dialog)
	{
		return GetMainDialogThisMessageMap();
	}

	/// <summary>
	/// Fills a 32-bit NMTTDISPINFOW. The low word of idFrom (+4) goes into lpszText (+12) as a
	/// resource id, and hinst (+176) gets the current resource handle. The tooltip text is
	/// therefore the string resource numbered by the control's id.
	/// </summary>
	internal unsafe static int OnMainDialogToolTipNeedText(TheDialog* dialog, uint id, tagNMHDR* pNMHDR, int* pResult)
	{
		*(int*)((nuint)pNMHDR + (nuint)12U) = (ushort)(*(int*)((nuint)pNMHDR + (nuint)4U));
		*(int*)((nuint)pNMHDR + (nuint)176U) = *(int*)((nuint)AfxGetModuleState() + (nuint)12U);
		// Returning 1 reports that the notification was handled.
		return 1;
	}

	internal unsafe static int OnMainDialogNcHitTest(TheDialog* dialog, uint wParam, int lParam)
	{
		// 2 is HTCAPTION, so dragging anywhere in the dialog moves it.
		return 2;
	}

	internal unsafe static int RemoveMenuItem(CMenu* menu, uint nPosition, uint nFlags)
	{
		// Menu objects keep their handle at +4.
		return RemoveMenu(*(int*)((nuint)menu + (nuint)4U), nPosition, nFlags);
	}

	internal unsafe static void ConvertPointToClient(CWnd* wnd, tagPOINT* lpPoint)
	{
		ScreenToClient(*(int*)((nuint)wnd + (nuint)32U), lpPoint);
	}

	internal unsafe static int SetTreeItemImages(CTreeCtrl* tree, _TREEITEM* hItem, int nImage, int nSelectedImage)
	{
		// Mask 34 is TVIF_IMAGE (2) plus TVIF_SELECTEDIMAGE (32), so only the two image fields are
		// applied.
		return TreeCtrlSetItem(tree, hItem, 34U, 0, nImage, nSelectedImage, 0U, 0U, 0);
	}

	internal unsafe static void OnLeftButtonDownDefault(CWnd* wnd, uint nFlags, CPoint point)
	{
		WndDefault(wnd);
	}

	internal unsafe static void OnRightButtonDownDefault(CWnd* wnd, uint nFlags, CPoint point)
	{
		WndDefault(wnd);
	}

	internal unsafe static CWnd* GetChildWindowFromPoint(CWnd* wnd, tagPOINT point)
	{
		return WndFromHandle(ChildWindowFromPoint(*(int*)((nuint)wnd + (nuint)32U), point));
	}

	internal unsafe static CWnd* SetMouseCapture(CWnd* wnd)
	{
		return WndFromHandle(SetCapture(*(int*)((nuint)wnd + (nuint)32U)));
	}

	internal unsafe static _TREEITEM* GetParentTreeItem(CTreeCtrl* tree, _TREEITEM* hItem)
	{
		// Code 3 asks for the parent item.
		return (_TREEITEM*)SendMessageW(*(int*)((nuint)tree + (nuint)32U), 4362U, 3U, hItem);
	}

	internal unsafe static void GetWindowRectangle(CWnd* wnd, tagRECT* lpRect)
	{
		GetWindowRect(*(int*)((nuint)wnd + (nuint)32U), lpRect);
	}

	internal unsafe static int SetWindowMenu(CWnd* wnd, CMenu* pMenu)
	{
		HMENU__* menuHandle;
		if (pMenu == null)
		{
			// A null menu passed to SetMenu removes the window's menu.
			menuHandle = null;
		}
		else
		{
			menuHandle = (HMENU__*)(*(int*)((nuint)pMenu + (nuint)4U));
		}
		return SetMenu(*(int*)((nuint)wnd + (nuint)32U), menuHandle);
	}

	internal unsafe static HMENU__* GetMenuHandle(CMenu* menu)
	{
		int handle;
		if (menu == null)
		{
			handle = 0;
		}
		else
		{
			handle = *(int*)((nuint)menu + (nuint)4U);
		}
		return (HMENU__*)handle;
	}

	internal unsafe static _TREEITEM* InsertTreeItem(CTreeCtrl* tree, tagTVINSERTSTRUCTW* lpInsertStruct)
	{
		// 4402 is TVM_INSERTITEMW; it returns the new item handle, or null on failure.
		return (_TREEITEM*)SendMessageW(*(int*)((nuint)tree + (nuint)32U), 4402U, 0U, lpInsertStruct);
	}

	internal unsafe static HINSTANCE__* AfxGetResourceHandle()
	{
		return (HINSTANCE__*)(*(int*)((nuint)AfxGetModuleState() + (nuint)12U));
	}

	internal unsafe static uint GetMenuItemTotal(CMenu* menu)
	{
		return (uint)GetMenuItemCount(*(int*)((nuint)menu + (nuint)4U));
	}

	internal unsafe static int SetToolBarButtonEnabled(CToolBarCtrl* toolBar, int nID, int bEnable)
	{
		// 1025 is TB_ENABLEBUTTON; bEnable is reduced to its low word.
		return SendMessageW(*(int*)((nuint)toolBar + (nuint)32U), 1025U, (uint)nID, (ushort)bEnable);
	}

	internal unsafe static CMenu* GetWindowMenu(CWnd* wnd)
	{
		return MenuFromHandle(GetMenu(*(int*)((nuint)wnd + (nuint)32U)));
	}

	internal unsafe static int AppendMenuItem(CMenu* menu, uint nFlags, uint nIDNewItem, char* lpszNewItem)
	{
		return AppendMenuW(*(int*)((nuint)menu + (nuint)4U), nFlags, nIDNewItem, lpszNewItem);
	}

	internal unsafe static int CreateEmptyPopupMenu(CMenu* menu)
	{
		return MenuAttach(menu, CreatePopupMenu());
	}

	internal unsafe static CImageList* SetTreeImageList(CTreeCtrl* tree, CImageList* pImageList, int nImageListType)
	{
		_IMAGELIST* imageListHandle;
		if (pImageList == null)
		{
			imageListHandle = null;
		}
		else
		{
			imageListHandle = (_IMAGELIST*)(*(int*)((nuint)pImageList + (nuint)4U));
		}
		// 4361 is TVM_SETIMAGELIST. It returns the previous list's handle, which is wrapped for
		// the caller.
		return ImageListFromHandle(SendMessageW(*(int*)((nuint)tree + (nuint)32U), 4361U, (uint)nImageListType, imageListHandle));
	}

	internal unsafe static _IMAGELIST* GetImageListHandle(CImageList* imageList)
	{
		int handle;
		if (imageList == null)
		{
			handle = 0;
		}
		else
		{
			handle = *(int*)((nuint)imageList + (nuint)4U);
		}
		return (_IMAGELIST*)handle;
	}

	internal unsafe static HICON__* LoadAppIcon(CWinApp* app, uint nIDResource)
	{
		ushort resourceId = (ushort)nIDResource;
		// 14 is RT_GROUP_ICON; the module holding that resource is found before the icon is
		// loaded.
		return LoadIconW(AfxFindResourceHandle(resourceId, 14), resourceId);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsReplaceIconEmpty(CComCtlWrapper.ImageList_ReplaceIcon_Type* replaceIcon)
	{
		// A zero first int means the function pointer has not been resolved.
		return *(int*)replaceIcon == 0;
	}

	internal unsafe static HINSTANCE__* GetIsolatedModuleHandle(CDllIsolationWrapperBase* wrapper)
	{
		// Zero at +4 means the handle is not yet resolved. An already loaded module is tried
		// first, and only then is the library loaded. The byte at +8 becomes 1 only when this load
		// succeeded. If both steps fail, +4 stays 0 and the next call tries again.
		if (*(int*)((nuint)wrapper + (nuint)4U) == 0)
		{
			CSimpleStringT* moduleName = (CSimpleStringT*)((nuint)wrapper + (nuint)12U);
			HINSTANCE__* module = GetModuleHandleW(SimpleStringGetString(moduleName));
			*(int*)((nuint)wrapper + (nuint)4U) = (int)module;
			if (module == null)
			{
				HINSTANCE__* loaded = LoadLibraryW(SimpleStringGetString(moduleName));
				*(int*)((nuint)wrapper + (nuint)4U) = (int)loaded;
				*(sbyte*)((nuint)wrapper + (nuint)8U) = (sbyte)((loaded == null) ? 0 : 1);
			}
		}
		return (HINSTANCE__*)(*(int*)((nuint)wrapper + (nuint)4U));
	}

	internal unsafe static int LoadToolBarByResourceId(CToolBar* toolBar, uint nIDResource)
	{
		// Passes the id in the pointer's low word, the MAKEINTRESOURCE form.
		return ToolBarLoadToolBar(toolBar, (char*)(ushort)nIDResource);
	}

	internal unsafe static CRect* CopyRectangle(CRect* rect, tagRECT* srcRect)
	{
		CopyRect((tagRECT*)rect, srcRect);
		return rect;
	}

	internal unsafe static CToolBarCtrl* AsToolBarCtrl(CToolBar* toolBar)
	{
		return (CToolBarCtrl*)toolBar;
	}

	internal unsafe static AFX_MSGMAP* GetRaidAppMessageMap(CWinRaidApp* app)
	{
		return GetRaidAppThisMessageMap();
	}

	internal unsafe static void InitializeRaidApplication(CWinRaidApp* app)
	{
		WinAppInitApplication((CWinApp*)app);
	}

	internal unsafe static void DoAboutDataExchange(CAboutDlg* dialog, CDataExchange* pDX)
	{
	}

	internal unsafe static AFX_MSGMAP* GetAboutMessageMap(CAboutDlg* dialog)
	{
		return GetAboutThisMessageMap();
	}

	internal unsafe static int OnAboutSetCursor(CAboutDlg* dialog, CWnd* pWnd, uint nHitTest, uint message)
	{
		// Control 1426 gets the hand cursor the frame loaded at +224. Returning 1 stops the
		// default cursor from replacing it.
		if (1426 == WndGetDlgCtrlID(pWnd))
		{
			SetCursor(*(int*)((nuint)theFrame + (nuint)224U));
			return 1;
		}
		return WndDefault((CWnd*)dialog);
	}

	internal unsafe static void DoHelpBoxDataExchange(CHelpBox* helpBox, CDataExchange* pDX)
	{
	}

	internal unsafe static AFX_MSGMAP* GetHelpBoxMessageMap(CHelpBox* helpBox)
	{
		return GetHelpBoxThisMessageMap();
	}

	internal unsafe static int ExitRaidApplication(CWinRaidApp* app)
	{
		// This is the library handle StartRaidApplication stored at +192; zero means no library
		// was loaded.
		uint library = (uint)(*(int*)((nuint)app + (nuint)192U));
		if (library != 0U)
		{
			FreeLibrary(library);
			// The tray icon is removed only in this branch, before the base ExitInstance runs.
			RemoveTrayIcon(theFrame);
		}
		return WinAppExitInstance((CWinApp*)app);
	}

	internal unsafe static void ShutdownRaidApplication(CWinRaidApp* app)
	{
		// theDialog is null when InitInstance failed and no dialog was made.
		if (theDialog != null)
		{
			DestroyMainDialog(theDialog);
		}
		WinAppTeardown((CWinApp*)app);
	}

	internal unsafe static int PreTranslateRaidMessage(CWinRaidApp* app, tagMSG* pMsg)
	{
		if (FilterInputMessage(pMsg) != 0)
		{
			// Returning 1 tells the loop the dialog consumed the message, so it is neither
			// translated nor dispatched.
			return 1;
		}
		return WinThreadPreTranslateMessage((CWinThread*)app, pMsg);
	}

	internal unsafe static HBITMAP__* GetBitmapHandle(CBitmap* bitmap)
	{
		int handle;
		if (bitmap == null)
		{
			handle = 0;
		}
		else
		{
			handle = *(int*)((nuint)bitmap + (nuint)4U);
		}
		return (HBITMAP__*)handle;
	}

	internal unsafe static int LoadBitmapResource(CBitmap* bitmap, uint nIDResource)
	{
		ushort resourceId = (ushort)nIDResource;
		return GdiObjectAttach((CGdiObject*)bitmap, (void*)LoadBitmapW(AfxFindResourceHandle(resourceId, 2), resourceId));
	}

	internal unsafe static int OnSetCursorDefault(CWnd* wnd, CWnd* pWnd, uint nHitTest, uint message)
	{
		return WndDefault(wnd);
	}

	internal unsafe static int CreateFontFromLogFont(CFont* font, tagLOGFONTW* lpLogFont)
	{
		return GdiObjectAttach((CGdiObject*)font, (void*)CreateFontIndirectW(lpLogFont));
	}

	internal unsafe static int GetGdiObjectInfo(CGdiObject* gdiObject, int nCount, void* lpObject)
	{
		return GetObjectW(*(int*)((nuint)gdiObject + (nuint)4U), nCount, lpObject);
	}

	internal unsafe static CFont* GetWindowFont(CWnd* wnd)
	{
		return (CFont*)GdiObjectFromHandle((void*)SendMessageW(*(int*)((nuint)wnd + (nuint)32U), 49U, 0U, 0));
	}

	internal unsafe static CFont* FromFontHandle(HFONT__* hFont)
	{
		return (CFont*)GdiObjectFromHandle((void*)hFont);
	}

	internal unsafe static int RunAsInitialInstance(CWinApp* app)
	{
		// Always reports success, so StartRaidApplication goes on to create its windows.
		return 1;
	}

	/// <summary>
	/// Writes the module state field at +12, the same field AfxGetResourceHandle and the tooltip
	/// handler read.
	/// </summary>
	internal unsafe static void AfxSetResourceHandle(HINSTANCE__* hInstResource)
	{
		*(int*)((nuint)AfxGetModuleState() + (nuint)12U) = (int)hInstResource;
	}

	internal unsafe static char* wcsstr(char* _Str, char* _SubStr)
	{
		return FindWideSubstring(_Str, _SubStr);
	}

	internal unsafe static CObject* CreateWizardWelcomePage()
	{
		// 148 bytes includes the page and the string at +136 bound to edit 1148.
		CWizardWelcome* ptr = (CWizardWelcome*)@new(148U);
		bool constructed = false;
		CWizardWelcome* page;
		try
		{
			page = (ptr != null) ? ConstructWizardWelcomePage(ptr) : null;
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				___CxxCallUnwindDelDtor(&FreeMemory, ptr);
			}
		}
		return (CObject*)page;
	}

	internal unsafe static CRuntimeClass* GetWizardWelcomeRuntimeClass()
	{
		return GetObjectRuntimeClass();
	}

	internal unsafe static void DoWizardWelcomeDataExchange(CWizardWelcome* page, CDataExchange* pDX)
	{
		DDX_Text(pDX, 1148, (CStringT*)((nuint)page + (nuint)136U));
	}

	internal unsafe static AFX_MSGMAP* GetWizardWelcomeMessageMap(CWizardWelcome* page)
	{
		return GetWizardWelcomeThisMessageMap();
	}

	internal unsafe static int OnWizardWelcomeSetActive(CWizardWelcome* page)
	{
		// 1136 is PSM_SETWIZBUTTONS and 2 is PSWIZB_NEXT, so the welcome page enables only Next.
		// The message is posted, so it is processed after activation finishes.
		PostMessageW(*(int*)((nuint)theRaidWizard + (nuint)32U), 1136U, 0U, 2);
		return PropertyPageOnSetActive((CPropertyPage*)page);
	}
}
