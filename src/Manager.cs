/*
 * Starts a RAID manager interface built on MFC-style helpers. Main passes a controller description
 * file from the stubs folder to StartRaidApplication. That method builds the application object
 * and loads the resource library, and if InitInstance succeeds it creates the tray frame, the main
 * dialog and the wizard. RunRaidApplication then runs the message loop, ExitInstance and teardown.
 * While the main dialog initialises, it fills a property sheet with thirteen manager pages and a
 * tree of the computer's controllers and disks. Shared state lives in static pointers (theFrame,
 * theDialog, lazily built message maps) and at fixed byte offsets into native objects, where
 * window handles are read at +32.
 */
using System;
using System.IO;
using ATL;

internal static class Program
{
	/// <summary>
	/// The process exit code is the value ExitInstance returns, passed back through
	/// RunRaidApplication.
	/// </summary>
	private unsafe static int Main()
	{
		return Module1.RunRaidApplication(Module1.StartRaidApplication(Path.Combine(AppContext.BaseDirectory, "stubs", "controller.txt")));
	}
}

internal partial class Module1
{
	// Template ids: the About box (100) and the main dialog (102) as an MFC dialog application numbers them, the
	// manager pages from 129 in factory order, then the Help box and the Send-configuration dialog, whose
	// command is the first menu command id.
	internal const int ManagerPageTemplateId = 129, HelpBoxTemplateId = 142, SendConfigurationTemplateId = 143, SendConfigurationCommand = 32771;

	/// <summary>
	/// Set by StartRaidApplication only after InitInstance succeeds. OnAboutSetCursor reads its
	/// cursor at +224, and ExitRaidApplication removes its tray icon.
	/// </summary>
	internal unsafe static CMainFrame* theFrame;

	/// <summary>
	/// FilterInputMessage reads this handle for every message in the loop, and
	/// ShutdownRaidApplication destroys the dialog. It stays null when InitInstance fails, which is
	/// why the shutdown tests it first.
	/// </summary>
	internal unsafe static TheDialog* theDialog;

	/// <summary>
	/// Cached message maps are built on the first request and reused afterwards. Maps that have no
	/// field here are rebuilt by every call to their ThisMessageMap method.
	/// </summary>
	internal unsafe static AFX_MSGMAP* mainDialogMessageMap;

	/// <summary>
	/// Holds the About box's single WM_SETCURSOR entry once it is built.
	/// </summary>
	internal unsafe static AFX_MSGMAP* aboutMessageMap;

	/// <summary>
	/// Holds the array page's single WM_NOTIFY entry once it is built.
	/// </summary>
	internal unsafe static AFX_MSGMAP* arrayPageMessageMap;

	/// <summary>
	/// Holds the array smart page's single WM_COMMAND entry once it is built.
	/// </summary>
	internal unsafe static AFX_MSGMAP* arraySmartPageMessageMap;

	/// <summary>
	/// WinMain up to the message loop: the application, its InitApplication, its resource library (+192),
	/// InitInstance, then the frame, the main dialog and the wizard.
	/// </summary>
	internal unsafe static CWinRaidApp* StartRaidApplication(string controllerFile)
	{
		// The controller data is loaded before any window exists, because the main dialog's device
		// tree reads controllerComputer.
		LoadControllerComputer(controllerFile);
		// 196 bytes covers the CWinApp part plus the resource library handle kept at +192.
		CWinRaidApp* app = (CWinRaidApp*)@new(196U);
		// Gives the new application this program's handlers for the message map, InitApplication,
		// InitInstance, PreTranslateMessage, ExitInstance and teardown. RunAsInitialInstance
		// always returns 1.
		ConstructWinApp((CWinApp*)app, (nint)(delegate*<CWinRaidApp*, AFX_MSGMAP*>)&GetRaidAppMessageMap, (nint)(delegate*<CWinRaidApp*, void>)&InitializeRaidApplication, (nint)(delegate*<CWinApp*, int>)&RunAsInitialInstance, (nint)(delegate*<CWinRaidApp*, tagMSG*, int>)&PreTranslateRaidMessage, (nint)(delegate*<CWinRaidApp*, int>)&ExitRaidApplication, (nint)(delegate*<CWinRaidApp*, void>)&ShutdownRaidApplication);
		((delegate*<void*, void>)HandlerOf(app, SlotInitApplication))(app);
		// fixed pins the literal so its character pointer stays valid during the LoadLibraryW
		// call.
		fixed (char* libraryName = "RaidRes.dll")
		{
			HINSTANCE__* library = LoadLibraryW(libraryName);
			*(int*)((nuint)app + 192U) = (int)library;
			// Later resource lookups, such as dialog templates and tooltip strings, go to this
			// library. A zero handle is stored as it is, and ExitRaidApplication checks for zero
			// before freeing.
			AfxSetResourceHandle(library);
		}
		// If InitInstance returns zero, no windows are created and theFrame and theDialog stay
		// null. The application is still returned, so the loop and teardown still run.
		if (((delegate*<void*, int>)HandlerOf(app, SlotInitInstance))(app) != 0)
		{
			// The frame is created first because it owns the tray icon and the hand cursor that
			// the About box later reads through theFrame.
			theFrame = CreateMainFrame();
			theDialog = CreateMainDialog();
			CreateRaidWizard();
			// Each line prints the handle stored at +32, so a zero shows that the window was not
			// created.
			Console.WriteLine($"frame window {*(int*)((nuint)theFrame + 32U)}");
			Console.WriteLine($"main dialog window {*(int*)((nuint)theDialog + 32U)}");
			Console.WriteLine($"wizard window {*(int*)((nuint)theRaidWizard + 32U)}");
		}
		return app;
	}

	/// <summary>
	/// The rest of WinMain: the message loop, ExitInstance, then the application's teardown.
	/// </summary>
	internal unsafe static int RunRaidApplication(CWinRaidApp* app)
	{
		// Returns when the loop ends. ExitInstance then runs and its result becomes the exit code,
		// after which teardown destroys the main dialog.
		RunMessageLoop((CWinApp*)app);
		int exitCode = ((delegate*<void*, int>)HandlerOf(app, SlotExitInstance))(app);
		((delegate*<void*, void>)HandlerOf(app, SlotTeardown))(app);
		return exitCode;
	}

	/// <summary>
	/// Builds a map with no entries on every call.
	/// </summary>
	internal unsafe static AFX_MSGMAP* GetRaidAppThisMessageMap()
	{
		return BuildMessageMap();
	}

	/// <summary>
	/// Lets IsDialogMessageW see every queued message so that Tab, arrow keys and Enter work in the
	/// modeless main dialog. A nonzero result means the message was consumed.
	/// </summary>
	internal unsafe static int FilterInputMessage(tagMSG* pMsg)
	{
		return IsDialogMessageW(*(int*)((nuint)theDialog + 32U), pMsg);
	}

	internal unsafe static CMainFrame* CreateMainFrame()
	{
		// 228 bytes holds the window part plus the hand cursor handle at +224.
		CMainFrame* frame = (CMainFrame*)@new(228U);
		AttachWindow(frame, CreateChildWindow(0, 0));
		*(int*)((nuint)frame + 224U) = LoadCursorW(0, 32649); // IDC_HAND
		// Message 0 is NIM_ADD, which registers the tray icon for the frame's window.
		NotifyTrayIcon(frame, 0U);
		return frame;
	}

	internal unsafe static int NotifyTrayIcon(CMainFrame* frame, uint message)
	{
		// The three ints are the leading NOTIFYICONDATA fields. Index 1 is hWnd and index 2 is
		// icon id 1; RemoveTrayIcon must match both to delete the icon.
		int* notifyIconData = stackalloc int[3];
		notifyIconData[1] = *(int*)((nuint)frame + 32U);
		notifyIconData[2] = 1;
		return Shell_NotifyIconW(message, notifyIconData);
	}

	internal unsafe static int RemoveTrayIcon(CMainFrame* frame)
	{
		// 2 is NIM_DELETE, which removes the icon with the same window and id 1.
		return NotifyTrayIcon(frame, 2U);
	}

	internal unsafe static TheDialog* CreateMainDialog()
	{
		// 3888 bytes spans the tree control object at +3792 and the property sheet pointer at
		// +3880.
		TheDialog* dialog = (TheDialog*)@new(3888U);
		// Template 102 is the main dialog.
		ConstructDialog(dialog, 102, (nint)(delegate*<TheDialog*, AFX_MSGMAP*>)&GetMainDialogMessageMap, (nint)(delegate*<TheDialog*, CDataExchange*, void>)&DoMainDialogDataExchange, (nint)(delegate*<TheDialog*, int>)&InitializeMainDialog);
		// Owner 0 makes the dialog a top-level window. It is modeless, so keyboard navigation
		// depends on FilterInputMessage.
		CreateDialogWindow((CDialog*)dialog, 0);
		return dialog;
	}

	internal unsafe static void DestroyMainDialog(TheDialog* dialog)
	{
		DestroyWindow(*(int*)((nuint)dialog + 32U));
	}

	internal unsafe static AFX_MSGMAP* GetMainDialogThisMessageMap()
	{
		if (mainDialogMessageMap == null)
		{
			// Entries come in groups of four: message, code, id and handler. They are WM_NOTIFY
			// (78) with TTN_NEEDTEXTW (-530) and id -1, then WM_NCHITTEST (132). The last three
			// are WM_COMMAND (273) entries for commands 57664 (About), 57670 (Help box) and
			// SendConfigurationCommand.
			mainDialogMessageMap = BuildMessageMap(78, -530, -1, (nint)(delegate*<TheDialog*, uint, tagNMHDR*, int*, int>)&OnMainDialogToolTipNeedText, 132, 0, 0, (nint)(delegate*<TheDialog*, uint, int, int>)&OnMainDialogNcHitTest, 273, 0, 57664, (nint)(delegate*<TheDialog*, void>)&OnAppAbout, 273, 0, 57670, (nint)(delegate*<TheDialog*, void>)&OnHelpBox, 273, 0, SendConfigurationCommand, (nint)(delegate*<TheDialog*, void>)&OnSendConfiguration);
		}
		return mainDialogMessageMap;
	}

	/// <summary>
	/// The main dialog's OnInitDialog: binds the tree, holds the manager pages in a property sheet (its pointer
	/// at +3880) and lists the devices.
	/// </summary>
	internal unsafe static int InitializeMainDialog(TheDialog* dialog)
	{
		// The base OnInitDialog runs first so DoMainDialogDataExchange binds the tree at +3792
		// before FillDeviceTree uses it.
		DialogOnInitDialog((CDialog*)dialog);
		CPropertySheet* sheet = (CPropertySheet*)@new(84U);
		*(CPropertySheet**)((nuint)dialog + 3880U) = sheet;
		// List order fixes each page's template id (129 plus its index) and puts the device page
		// at index 6.
		delegate*<CObject*>[] factories = { &CreateMyComputerPage, &CreateVxdPage, &CreateAdapterPage, &CreateEventsPage, &CreateChannelPage, &CreateChannel2Page, &CreateDevicePage, &CreateDeviceSmartPage, &CreateDeviceIdentifyPage, &CreateArraysPage, &CreateArrayPage, &CreateArraySmartPage, &CreateArrayMbrsPage };
		CObject* devicePage = null;
		for (int index = 0; index < factories.Length; index++)
		{
			CObject* page = factories[index]();
			AddPropertySheetPage(sheet, page);
			// Index 6 is CreateDevicePage. That page is kept so FillDeviceTree can build device
			// text through it.
			devicePage = (index == 6) ? page : devicePage;
		}
		// The sheet window is created under the main dialog only after all thirteen pages have
		// been added.
		CreatePropertySheet(sheet, *(int*)((nuint)dialog + 32U));
		FillDeviceTree(dialog, (CPropPageDevice*)devicePage);
		// Returning 1 lets the default focus go to the dialog's first control.
		return 1;
	}

	/// <summary>
	/// A chip's devices lie 9036 bytes a channel and 600 bytes a device apart. Each record starts 184 bytes in,
	/// so that the type (+193), flags (+704) and state (+780) GetChipIconIndex reads from the chip fall inside it.
	/// </summary>
	internal unsafe static TheDevice_t* GetChipDevice(TheChip_t* chip, int channel, int device)
	{
		// Example: channel 1, device 2 of a chip at address A gives A + 184 + 9036 + 1200 = A +
		// 10420.
		return (TheDevice_t*)((nint)chip + 184 + channel * 9036 + device * 600);
	}

	internal unsafe static _TREEITEM* AddTreeItem(CTreeCtrl* tree, _TREEITEM* parent, char* text)
	{
		// 72 bytes matches the 64-bit TVINSERTSTRUCTW layout: parent at 0, the item's mask at 16
		// and its text pointer at 40.
		byte* insert = stackalloc byte[72];
		*(_TREEITEM**)insert = parent;
		*(uint*)(insert + 16) = 1U; // TVIF_TEXT
		*(char**)(insert + 40) = text;
		return InsertTreeItem(tree, (tagTVINSERTSTRUCTW*)insert);
	}

	/// <summary>
	/// Lists the computer, its controllers and each disk on them, with the icon GetChipIconIndex picks.
	/// </summary>
	internal unsafe static void FillDeviceTree(TheDialog* dialog, CPropPageDevice* devicePage)
	{
		// The tree lives in the dialog at +3792, the object DoMainDialogDataExchange binds to
		// control 1303.
		CTreeCtrl* tree = (CTreeCtrl*)((nuint)dialog + 3792U);
		char* computerName = stackalloc char[256];
		uint size = 256U;
		// size starts at the buffer length of 256 characters, and on return holds the length of
		// the name.
		GetComputerNameW(computerName, &size);
		_TREEITEM* computerItem = AddTreeItem(tree, null, computerName);
		// controllerComputer starts with the chip count, followed from +8 by chip pointers eight
		// bytes apart. With a count of 0 the tree holds only the computer item.
		for (int chipIndex = 0; chipIndex < *(int*)controllerComputer; chipIndex++)
		{
			// Example: chip 2 is read from controllerComputer + 8 + 16 = +24.
			TheChip_t* chip = *(TheChip_t**)((nint)controllerComputer + 8 + chipIndex * 8);
			_TREEITEM* chipItem = AddTreeItem(tree, computerItem, SimpleStringGetString((CSimpleStringT*)chip));
			// Each chip begins with its name string and keeps its channel count at +4.
			// ControllerDevices bounds the number of devices per channel.
			for (int channel = 0; channel < *(int*)((nint)chip + 4); channel++)
			{
				for (int device = 0; device < ControllerDevices; device++)
				{
					TheDevice_t* theDev = GetChipDevice(chip, channel, device);
					// A zero in the device's first text string at +532 marks an empty slot, so no
					// tree item is made for it.
					if (*(int*)((nint)theDev + 532) == 0)
					{
						continue;
					}
					// deviceText serves as the string object that FillDeviceStrings writes the
					// device text into.
					int deviceText = 0;
					uint iconIdx;
					FillDeviceStrings(devicePage, theDev, (CStringT*)&deviceText);
					// The chosen icon index is used for both the normal image and the selected
					// image.
					GetChipIconIndex(controllerComputer, chip, (uint)channel, (uint)device, &iconIdx);
					SetTreeItemImages(tree, AddTreeItem(tree, chipItem, SimpleStringGetString((CSimpleStringT*)&deviceText)), (int)iconIdx, (int)iconIdx);
				}
			}
		}
	}

	/// <summary>
	/// Allocates and creates a fresh modeless dialog on every call, owned by the main dialog's
	/// window, so each repeated command opens another copy.
	/// </summary>
	internal unsafe static void OpenDialog(TheDialog* owner, uint size, int templateId, nint messageMap, nint dataExchange)
	{
		CDialog* dialog = (CDialog*)@new(size);
		ConstructDialog(dialog, templateId, messageMap, dataExchange);
		CreateDialogWindow(dialog, *(int*)((nuint)owner + 32U));
	}

	internal unsafe static void OnAppAbout(TheDialog* dialog)
	{
		// The About box takes 116 bytes and template 100.
		OpenDialog(dialog, 116U, 100, (nint)(delegate*<CAboutDlg*, AFX_MSGMAP*>)&GetAboutMessageMap, (nint)(delegate*<CAboutDlg*, CDataExchange*, void>)&DoAboutDataExchange);
	}

	internal unsafe static void OnHelpBox(TheDialog* dialog)
	{
		OpenDialog(dialog, 116U, HelpBoxTemplateId, (nint)(delegate*<CHelpBox*, AFX_MSGMAP*>)&GetHelpBoxMessageMap, (nint)(delegate*<CHelpBox*, CDataExchange*, void>)&DoHelpBoxDataExchange);
	}

	internal unsafe static void OnSendConfiguration(TheDialog* dialog)
	{
		// 128 bytes is 116 plus the three four-byte string fields at +116, +120 and +124 that
		// DoSendConfigurationDataExchange binds.
		OpenDialog(dialog, 128U, SendConfigurationTemplateId, (nint)(delegate*<CSendConfiguration*, AFX_MSGMAP*>)&GetSendConfigurationMessageMap, (nint)(delegate*<CSendConfiguration*, CDataExchange*, void>)&DoSendConfigurationDataExchange);
	}

	internal unsafe static AFX_MSGMAP* GetAboutThisMessageMap()
	{
		if (aboutMessageMap == null)
		{
			// 32 is WM_SETCURSOR, routed to OnAboutSetCursor.
			aboutMessageMap = BuildMessageMap(32, 0, 0, (nint)(delegate*<CAboutDlg*, CWnd*, uint, uint, int>)&OnAboutSetCursor);
		}
		return aboutMessageMap;
	}

	internal unsafe static AFX_MSGMAP* GetHelpBoxThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal unsafe static AFX_MSGMAP* GetSendConfigurationThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal unsafe static CObject* CreateMyComputerPage()
	{
		// 136 bytes is a bare page with no bound controls.
		CPropPageMyComputer* page = (CPropPageMyComputer*)@new(136U);
		// Only the message map and a kill-active handler are given. The zeros leave out data
		// exchange and the OnSetActive slot that ConstructArrayMbrsPage fills.
		ConstructPropertyPage(page, ManagerPageTemplateId, (nint)(delegate*<CPropPageMyComputer*, AFX_MSGMAP*>)&GetMyComputerMessageMap, 0, 0, 0, (nint)(delegate*<CPropPageMyComputer*, int>)&OnMyComputerKillActive);
		return (CObject*)page;
	}

	internal unsafe static AFX_MSGMAP* GetMyComputerThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal unsafe static CPropPageVxd* ConstructVxdPage(CPropPageVxd* page)
	{
		// Passes only the map and data exchange, so no page-specific activation handler is
		// attached.
		ConstructPropertyPage(page, ManagerPageTemplateId + 1, (nint)(delegate*<CPropPageVxd*, AFX_MSGMAP*>)&GetVxdPageMessageMap, (nint)(delegate*<CPropPageVxd*, CDataExchange*, void>)&DoVxdPageDataExchange);
		return page;
	}

	internal unsafe static AFX_MSGMAP* GetVxdPageThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal unsafe static CPropPageAdapter* ConstructAdapterPage(CPropPageAdapter* page)
	{
		ConstructPropertyPage(page, ManagerPageTemplateId + 2, (nint)(delegate*<CPropPageAdapter*, AFX_MSGMAP*>)&GetAdapterPageMessageMap, (nint)(delegate*<CPropPageAdapter*, CDataExchange*, void>)&DoAdapterPageDataExchange, 0, 0, (nint)(delegate*<CPropPageAdapter*, int>)&OnAdapterPageKillActive);
		return page;
	}

	internal unsafe static AFX_MSGMAP* GetAdapterPageThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal unsafe static CPropPageEvents* ConstructEventsPage(CPropPageEvents* page)
	{
		ConstructPropertyPage(page, ManagerPageTemplateId + 3, (nint)(delegate*<CPropPageEvents*, AFX_MSGMAP*>)&GetEventsPageMessageMap, (nint)(delegate*<CPropPageEvents*, CDataExchange*, void>)&DoEventsPageDataExchange, 0, 0, (nint)(delegate*<CPropPageEvents*, int>)&OnEventsPageKillActive);
		return page;
	}

	internal unsafe static AFX_MSGMAP* GetEventsPageThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal unsafe static CPropPageChannel* ConstructChannelPage(CPropPageChannel* page)
	{
		ConstructPropertyPage(page, ManagerPageTemplateId + 4, (nint)(delegate*<CPropPageChannel*, AFX_MSGMAP*>)&GetChannelPageMessageMap, (nint)(delegate*<CPropPageChannel*, CDataExchange*, void>)&DoChannelPageDataExchange);
		return page;
	}

	internal unsafe static AFX_MSGMAP* GetChannelPageThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal unsafe static CPropPageChannel2* ConstructChannel2Page(CPropPageChannel2* page)
	{
		ConstructPropertyPage(page, ManagerPageTemplateId + 5, (nint)(delegate*<CPropPageChannel2*, AFX_MSGMAP*>)&GetChannel2PageMessageMap, (nint)(delegate*<CPropPageChannel2*, CDataExchange*, void>)&DoChannel2PageDataExchange);
		return page;
	}

	internal unsafe static AFX_MSGMAP* GetChannel2PageThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal unsafe static CPropPageDevice* ConstructDevicePage(CPropPageDevice* page)
	{
		// Template 135; this page is index 6 in the factory list and the one FillDeviceTree
		// receives.
		ConstructPropertyPage(page, ManagerPageTemplateId + 6, (nint)(delegate*<CPropPageDevice*, AFX_MSGMAP*>)&GetDevicePageMessageMap, (nint)(delegate*<CPropPageDevice*, CDataExchange*, void>)&DoDevicePageDataExchange, 0, 0, (nint)(delegate*<CPropPageDevice*, int>)&OnDevicePageKillActive);
		return page;
	}

	internal unsafe static AFX_MSGMAP* GetDevicePageThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal unsafe static CPropPageDeviceSmart* ConstructDeviceSmartPage(CPropPageDeviceSmart* page)
	{
		ConstructPropertyPage(page, ManagerPageTemplateId + 7, (nint)(delegate*<CPropPageDeviceSmart*, AFX_MSGMAP*>)&GetDeviceSmartPageMessageMap, (nint)(delegate*<CPropPageDeviceSmart*, CDataExchange*, void>)&DoDeviceSmartPageDataExchange, 0, 0, (nint)(delegate*<CPropPageDeviceSmart*, int>)&OnDeviceSmartPageKillActive);
		return page;
	}

	internal unsafe static AFX_MSGMAP* GetDeviceSmartPageThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal unsafe static CPropPageDeviceIdentify* ConstructDeviceIdentifyPage(CPropPageDeviceIdentify* page)
	{
		ConstructPropertyPage(page, ManagerPageTemplateId + 8, (nint)(delegate*<CPropPageDeviceIdentify*, AFX_MSGMAP*>)&GetDeviceIdentifyPageMessageMap, (nint)(delegate*<CPropPageDeviceIdentify*, CDataExchange*, void>)&DoDeviceIdentifyPageDataExchange, 0, 0, (nint)(delegate*<CPropPageDeviceIdentify*, int>)&OnDeviceIdentifyPageKillActive);
		return page;
	}

	internal unsafe static AFX_MSGMAP* GetDeviceIdentifyPageThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal unsafe static CPropPageArrays* ConstructArraysPage(CPropPageArrays* page)
	{
		ConstructPropertyPage(page, ManagerPageTemplateId + 9, (nint)(delegate*<CPropPageArrays*, AFX_MSGMAP*>)&GetArraysPageMessageMap, (nint)(delegate*<CPropPageArrays*, CDataExchange*, void>)&DoArraysPageDataExchange, 0, 0, (nint)(delegate*<CPropPageArrays*, int>)&OnArraysPageKillActive);
		return page;
	}

	internal unsafe static AFX_MSGMAP* GetArraysPageThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal unsafe static CPropPageArray* ConstructArrayPage(CPropPageArray* page)
	{
		ConstructPropertyPage(page, ManagerPageTemplateId + 10, (nint)(delegate*<CPropPageArray*, AFX_MSGMAP*>)&GetArrayPageMessageMap, (nint)(delegate*<CPropPageArray*, CDataExchange*, void>)&DoArrayPageDataExchange, 0, 0, (nint)(delegate*<CPropPageArray*, int>)&OnArrayPageKillActive);
		return page;
	}

	internal unsafe static AFX_MSGMAP* GetArrayPageThisMessageMap()
	{
		if (arrayPageMessageMap == null)
		{
			// 78 is WM_NOTIFY. The entry routes the capture-release notification from control 1189
			// to OnArrayPageNotify, which enables control 1376.
			arrayPageMessageMap = BuildMessageMap(78, -16, 1189, (nint)(delegate*<CPropPageArray*, tagNMHDR*, int*, void>)&OnArrayPageNotify); // NM_RELEASEDCAPTURE
		}
		return arrayPageMessageMap;
	}

	internal unsafe static CPropPageArraySmart* ConstructArraySmartPage(CPropPageArraySmart* page)
	{
		ConstructPropertyPage(page, ManagerPageTemplateId + 11, (nint)(delegate*<CPropPageArraySmart*, AFX_MSGMAP*>)&GetArraySmartPageMessageMap, (nint)(delegate*<CPropPageArraySmart*, CDataExchange*, void>)&DoArraySmartPageDataExchange, 0, 0, (nint)(delegate*<CPropPageArraySmart*, int>)&OnArraySmartPageKillActive);
		return page;
	}

	internal unsafe static AFX_MSGMAP* GetArraySmartPageThisMessageMap()
	{
		if (arraySmartPageMessageMap == null)
		{
			// 273 is WM_COMMAND. A click on control 1380 enables control 1381.
			arraySmartPageMessageMap = BuildMessageMap(273, 0, 1380, (nint)(delegate*<CPropPageArraySmart*, void>)&EnableArraySmartControl); // BN_CLICKED
		}
		return arraySmartPageMessageMap;
	}

	internal unsafe static CPropPageArrayMbrs* ConstructArrayMbrsPage(CPropPageArrayMbrs* page)
	{
		// This is the only page given an OnSetActive handler, which starts the timer that its
		// kill-active handler stops.
		ConstructPropertyPage(page, ManagerPageTemplateId + 12, (nint)(delegate*<CPropPageArrayMbrs*, AFX_MSGMAP*>)&GetArrayMbrsPageMessageMap, (nint)(delegate*<CPropPageArrayMbrs*, CDataExchange*, void>)&DoArrayMbrsPageDataExchange, 0, (nint)(delegate*<CPropPageArrayMbrs*, int>)&OnArrayMbrsPageSetActive, (nint)(delegate*<CPropPageArrayMbrs*, int>)&OnArrayMbrsPageKillActive);
		return page;
	}

	internal unsafe static AFX_MSGMAP* GetArrayMbrsPageThisMessageMap()
	{
		return BuildMessageMap();
	}

	/// <summary>
	/// Starts the member timer (id 1, every second) that OnArrayMbrsPageKillActive kills through +136.
	/// </summary>
	internal unsafe static int OnArrayMbrsPageSetActive(CPropPageArrayMbrs* page)
	{
		*(int*)((nuint)page + 136U) = (int)SetTimer(*(int*)((nuint)page + 32U), 1U, 1000U, null);
		// SetTimer's result is stored at +136; on success that is the timer id.
		return PropertyPageOnSetActive((CPropertyPage*)page);
	}
}
