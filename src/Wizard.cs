/*
 * Builds a RAID setup wizard: one property sheet whose allocated block holds all disk-selection
 * state, and fifteen pages whose handlers read and write that block through theRaidWizard.
 * CreateRaidWizard allocates and resets the block, then adds the pages in a fixed order. Each page
 * constructor registers its dialog template, message map and handlers. Choosing a controller fills
 * a free-disk list and an offered list. The disk pages then move records between the offered and
 * picked lists with MoveSelectedDisk and redraw them with ShowDiskLists, and CreateRaidArray hands
 * the block's member area and settings to the controller. theRaidWizard must be set before any
 * list helper runs, since every helper indexes into it.
 */
using System;
using ATL;

internal unsafe partial class Module1
{
	// The remove button of the source page (Raid1SelectSourceRemoveDisk); the page's list is 1167.
	internal const int SourceRemoveButton = 1169;

	/// <summary>
	/// The one wizard block every disk-list helper indexes into. Ten 612-byte member records start
	/// at 7480, the counts sit at 13600, 13604 and 13608, then three 60-record lists follow: free
	/// disks at 13616, offered at 50336 and picked at 87056.
	/// </summary>
	internal static CWizardRaid* theRaidWizard;

	/// <summary>
	/// Built on first request by the matching Get...ThisMessageMap and reused afterwards; null
	/// means not built yet, and the next four fields work the same way.
	/// </summary>
	internal static AFX_MSGMAP* controllerSelectionMessageMap;

	internal static AFX_MSGMAP* raid0SelectDisksMessageMap;

	internal static AFX_MSGMAP* raid1SelectDisksMessageMap;

	internal static AFX_MSGMAP* raid1SelectSourceMessageMap;

	internal static AFX_MSGMAP* raid1SelectTargetMessageMap;

	/// <summary>
	/// The wizard sheet: its disk records set up, the 15 pages in factory order, its window showing the first.
	/// </summary>
	internal static CWizardRaid* CreateRaidWizard()
	{
		// 123776 bytes is exactly the block's end: 13616 + 180 × 612 = 123776, so the picked
		// list's last record ends at the last byte.
		theRaidWizard = (CWizardRaid*)@new(123776U);
		for (int slot = 0; slot < 190; slot++)
		{
			// Slots 0–9 cover 7480..13599 and stop just before the counts at 13600; later slots
			// skip those 16 bytes and start at 13616. Example: slot 70 gives 13616 + 60 × 612 =
			// 50336, the first offered record.
			ResetDiskDevice((DiskInfo*)((nint)theRaidWizard + ((slot < 10) ? (7480 + slot * 612) : (13616 + (slot - 10) * 612))));
		}
		// The order of this array is the order the pages are added, and so the order the wizard
		// steps through them.
		delegate*<CObject*>[] factories = { &CreateWizardWelcomePage, &CreateControllerSelectionPage, &CreateActionSelectionPage, &CreateCreateRaidSetPage, &CreateRaid0StripeSizePage, &CreateRaid0SelectDisksPage, &CreateRaid0CreatePage, &CreateRaid1DuplicatePage, &CreateRaid1SelectDisksPage, &CreateRaid1SelectSourcePage, &CreateRaid1SelectTargetPage, &CreateRaid1RebuildRatePage, &CreateRaid1CreateNoDupPage, &CreateRaid1CreateDupPage, &CreateRaid1SparePage };
		foreach (delegate*<CObject*> factory in factories)
		{
			AddPropertySheetPage((CPropertySheet*)theRaidWizard, factory());
		}
		// The sheet window is created only after every page has been added.
		CreatePropertySheet((CPropertySheet*)theRaidWizard, 0);
		return theRaidWizard;
	}

	internal static CWizardWelcome* ConstructWizardWelcomePage(CWizardWelcome* page)
	{
		// Template 1050 plus the page's handlers. Across all pages the handler arguments keep one
		// slot order: init, set-active, kill-active, next, back, finish. A 0 leaves a slot empty
		// so that the handlers after it keep their positions.
		ConstructPropertyPage(page, 1050, (nint)(delegate*<CWizardWelcome*, AFX_MSGMAP*>)&GetWizardWelcomeMessageMap, (nint)(delegate*<CWizardWelcome*, CDataExchange*, void>)&DoWizardWelcomeDataExchange, 0, (nint)(delegate*<CWizardWelcome*, int>)&OnWizardWelcomeSetActive, (nint)(delegate*<CWizardWelcome*, int>)&OnWizardWelcomeKillActive);
		return page;
	}

	/// <summary>
	/// With no entries, each call asks BuildMessageMap for a map instead of caching one.
	/// </summary>
	internal static AFX_MSGMAP* GetWizardWelcomeThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal static CWizardSelController* ConstructControllerSelectionPage(CWizardSelController* page)
	{
		// Template 1051 has an init handler, no set-active handler (the 0), and a kill-active,
		// next and back handler.
		ConstructPropertyPage(page, 1051, (nint)(delegate*<CWizardSelController*, AFX_MSGMAP*>)&ControllerSelectionMessageMap, (nint)(delegate*<CWizardSelController*, CDataExchange*, void>)&BindControllerSelectionControls, (nint)(delegate*<CWizardSelController*, int>)&ControllerSelectionInit, 0, (nint)(delegate*<CWizardSelController*, int>)&ControllerSelectionKillActive, (nint)(delegate*<CWizardSelController*, int>)&ControllerSelectionNext, (nint)(delegate*<CWizardSelController*, int>)&ControllerSelectionBack);
		return page;
	}

	internal static AFX_MSGMAP* GetControllerSelectionThisMessageMap()
	{
		if (controllerSelectionMessageMap == null)
		{
			// 78 is WM_NOTIFY; the entry routes row changes in list control 1149 to
			// ControllerSelectionChanged.
			controllerSelectionMessageMap = BuildMessageMap(78, -101, 1149, (nint)(delegate*<CWizardSelController*, tagNMHDR*, int*, void>)&ControllerSelectionChanged); // LVN_ITEMCHANGED
		}
		return controllerSelectionMessageMap;
	}

	/// <summary>
	/// Lists the controllers in 1149, one row each in the computer's order.
	/// </summary>
	internal static int ControllerSelectionInit(CWizardSelController* page)
	{
		// The base dialog init runs first so the list control exists before rows are inserted.
		DialogOnInitDialog((CDialog*)page);
		// The chip count is the first int of controllerComputer, and the chip pointers follow from
		// +8, eight bytes apart. For example, chip 2 is read from +24.
		for (int chipIndex = 0; chipIndex < *(int*)controllerComputer; chipIndex++)
		{
			// The list control at +136 gets one row per chip, with row i matching chip index i.
			AddListRow((CListCtrl*)((nint)page + 136), chipIndex, SimpleStringGetString((CSimpleStringT*)(*(TheChip_t**)((nint)controllerComputer + 8 + chipIndex * 8))));
		}
		return 1;
	}

	/// <summary>
	/// Choosing a controller keeps its index at +220, where ControllerSelectionNext reads it, and fills the
	/// wizard's disk lists from it.
	/// </summary>
	internal static void ControllerSelectionChanged(CWizardSelController* page, tagNMHDR* pNMHDR, int* pResult)
	{
		// 4108 is LVM_GETNEXTITEM with start -1 and flag 2 (LVNI_SELECTED), which returns the
		// first selected row or -1. page+168 is the window handle 32 bytes into the list control
		// at +136, the same offset AddListRow reads.
		int selected = SendMessageW(*(int*)((nint)page + 168), 4108, uint.MaxValue, 2);
		// A change that leaves no row selected gives -1, which keeps the stored index and the disk
		// lists as they were.
		if (selected != -1)
		{
			*(int*)((nint)page + 220) = selected;
			FillControllerDisks(selected);
		}
		*pResult = 0;
	}

	/// <summary>
	/// Puts the controller's free disks (those in no array, flag 1 clear) into the 13616 list and offers them
	/// all in the 50336 list; nothing is picked yet.
	/// </summary>
	internal static void FillControllerDisks(int controller)
	{
		TheChip_t* chip = *(TheChip_t**)((nint)controllerComputer + 8 + controller * 8);
		int count = 0;
		// Walks every channel (count at chip+4) and every device slot. Kept disks take consecutive
		// slots, so count ends as the size of both the free and offered lists. The picked count is
		// then reset to 0, which empties the picked list without clearing its records.
		for (int channel = 0; channel < *(int*)((nint)chip + 4); channel++)
		{
			for (int device = 0; device < ControllerDevices; device++)
			{
				TheDevice_t* theDev = GetChipDevice(chip, channel, device);
				// A device is skipped when its +532 field is zero or bit 0 of its chip-side flags
				// is set. The flags sit at chip + 704 + channel × 9036 + device × 600; for channel
				// 1, device 2 that is 704 + 9036 + 1200 = 10940.
				if (*(int*)((nint)theDev + 532) == 0 || (*(int*)((nint)chip + channel * 9036 + device * 600 + 704) & 1) != 0)
				{
					continue;
				}
				// Record layout: controller, channel and device ints at 0, 4 and 8, then the
				// 600-byte device copy at 12, for 612 bytes.
				DiskInfo* disk = (DiskInfo*)((nint)theRaidWizard + 13616 + count * 612);
				*(int*)disk = controller;
				*(int*)((nint)disk + 4) = channel;
				*(int*)((nint)disk + 8) = device;
				CopyDevice((TheDevice_t*)((nint)disk + 12), theDev);
				// The offered list starts as a full copy of the free list, and the disk pages then
				// move records out of it.
				CopyDiskInfo((DiskInfo*)((nint)theRaidWizard + 50336 + count * 612), disk);
				count = count + 1;
			}
		}
		*(int*)((nint)theRaidWizard + 13600) = count;
		*(int*)((nint)theRaidWizard + 13604) = count;
		*(int*)((nint)theRaidWizard + 13608) = 0;
	}

	internal static CWizardSelAction* ConstructActionSelectionPage(CWizardSelAction* page)
	{
		// Template 1052 has set-active, kill-active and next handlers but no back handler.
		ConstructPropertyPage(page, 1052, (nint)(delegate*<CWizardSelAction*, AFX_MSGMAP*>)&ActionSelectionMessageMap, (nint)(delegate*<CWizardSelAction*, CDataExchange*, void>)&BindActionSelectionControls, 0, (nint)(delegate*<CWizardSelAction*, int>)&ActionSelectionSetActive, (nint)(delegate*<CWizardSelAction*, int>)&ActionSelectionKillActive, (nint)(delegate*<CWizardSelAction*, int>)&ActionSelectionNext);
		return page;
	}

	internal static AFX_MSGMAP* GetActionSelectionThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal static CWizardCreateRaidSet* ConstructCreateRaidSetPage(CWizardCreateRaidSet* page)
	{
		// Template 1053 leaves init and set-active empty, so the page does nothing extra when it
		// is shown.
		ConstructPropertyPage(page, 1053, (nint)(delegate*<CWizardCreateRaidSet*, AFX_MSGMAP*>)&CreateRaidSetMessageMap, (nint)(delegate*<CWizardCreateRaidSet*, CDataExchange*, void>)&BindCreateRaidSetControls, 0, 0, (nint)(delegate*<CWizardCreateRaidSet*, int>)&CreateRaidSetKillActive, (nint)(delegate*<CWizardCreateRaidSet*, int>)&CreateRaidSetNext, (nint)(delegate*<CWizardCreateRaidSet*, int>)&CreateRaidSetBack);
		return page;
	}

	internal static AFX_MSGMAP* GetCreateRaidSetThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal static CWizardRaid0StripeSize* ConstructRaid0StripeSizePage(CWizardRaid0StripeSize* page)
	{
		// Template 1055 has set-active, next and back handlers, with no init or kill-active
		// handler.
		ConstructPropertyPage(page, 1055, (nint)(delegate*<CWizardRaid0StripeSize*, AFX_MSGMAP*>)&Raid0StripeSizeMessageMap, (nint)(delegate*<CWizardRaid0StripeSize*, CDataExchange*, void>)&BindRaid0StripeSizeControls, 0, (nint)(delegate*<CWizardRaid0StripeSize*, int>)&Raid0StripeSizeSetActive, 0, (nint)(delegate*<CWizardRaid0StripeSize*, int>)&Raid0StripeSizeNext, (nint)(delegate*<CWizardRaid0StripeSize*, int>)&Raid0StripeSizeBack);
		return page;
	}

	internal static AFX_MSGMAP* GetRaid0StripeSizeThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal static CWizardRaid0SelDisks* ConstructRaid0SelectDisksPage(CWizardRaid0SelDisks* page)
	{
		// Template 1056 fills every slot from init to back but has no finish handler.
		ConstructPropertyPage(page, 1056, (nint)(delegate*<CWizardRaid0SelDisks*, AFX_MSGMAP*>)&Raid0SelectDisksMessageMap, (nint)(delegate*<CWizardRaid0SelDisks*, CDataExchange*, void>)&BindRaid0SelectDisksControls, (nint)(delegate*<CWizardRaid0SelDisks*, int>)&Raid0SelectDisksInit, (nint)(delegate*<CWizardRaid0SelDisks*, int>)&Raid0SelectDisksSetActive, (nint)(delegate*<CWizardRaid0SelDisks*, int>)&Raid0SelectDisksKillActive, (nint)(delegate*<CWizardRaid0SelDisks*, int>)&Raid0SelectDisksNext, (nint)(delegate*<CWizardRaid0SelDisks*, int>)&Raid0SelectDisksBack);
		return page;
	}

	internal static AFX_MSGMAP* GetRaid0SelectDisksThisMessageMap()
	{
		if (raid0SelectDisksMessageMap == null)
		{
			// Two WM_NOTIFY entries handle row changes in list controls 1201 and 1202. Two
			// WM_COMMAND (273) entries with notification 0 (BN_CLICKED) send buttons 1376 and 1377
			// to the add and remove handlers.
			raid0SelectDisksMessageMap = BuildMessageMap(78, -101, 1201, (nint)(delegate*<CWizardRaid0SelDisks*, tagNMHDR*, int*, void>)&Raid0OnSourceListChanged, 78, -101, 1202, (nint)(delegate*<CWizardRaid0SelDisks*, tagNMHDR*, int*, void>)&Raid0OnTargetListChanged, 273, 0, 1376, (nint)(delegate*<CWizardRaid0SelDisks*, void>)&Raid0AddDisk, 273, 0, 1377, (nint)(delegate*<CWizardRaid0SelDisks*, void>)&Raid0RemoveDisk);
		}
		return raid0SelectDisksMessageMap;
	}

	internal static int Raid0SelectDisksSetActive(CWizardRaid0SelDisks* page)
	{
		// Both lists are redrawn from the wizard block each time the page is shown, because the
		// controller page or the other disk page may have changed them.
		ShowDiskLists((CPropertyPage*)page, 1376, 1377);
		return PropertyPageOnSetActive((CPropertyPage*)page);
	}

	internal static void Raid0AddDisk(CWizardRaid0SelDisks* page)
	{
		// page+252 is the handle of the list control at +220, which shows the offered list. The
		// chosen record moves from the offered list (50336, count 13604) to the end of the picked
		// list (87056, count 13608).
		MoveSelectedDisk(*(int*)((nint)page + 252), 50336, 13604, 87056, 13608);
		ShowDiskLists((CPropertyPage*)page, 1376, 1377);
	}

	internal static void Raid0RemoveDisk(CWizardRaid0SelDisks* page)
	{
		// The reverse move takes the selection in the picked list at +136 (handle at +168) back to
		// the end of the offered list. A disk that is added and then removed therefore ends up
		// last.
		MoveSelectedDisk(*(int*)((nint)page + 168), 87056, 13608, 50336, 13604);
		ShowDiskLists((CPropertyPage*)page, 1376, 1377);
	}

	internal static CWizardRaid0Create* ConstructRaid0CreatePage(CWizardRaid0Create* page)
	{
		// Template 1057 has only kill-active and finish handlers; the next and back slots stay 0.
		ConstructPropertyPage(page, 1057, (nint)(delegate*<CWizardRaid0Create*, AFX_MSGMAP*>)&Raid0CreateMessageMap, (nint)(delegate*<CWizardRaid0Create*, CDataExchange*, void>)&BindRaid0CreateControls, 0, 0, (nint)(delegate*<CWizardRaid0Create*, int>)&Raid0CreateKillActive, 0, 0, (nint)(delegate*<CWizardRaid0Create*, int>)&Raid0CreateFinish);
		return page;
	}

	internal static AFX_MSGMAP* GetRaid0CreateThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal static CWizardRaid1Duplicate* ConstructRaid1DuplicatePage(CWizardRaid1Duplicate* page)
	{
		// Template 1058 has set-active, kill-active, next and back handlers but no init handler.
		ConstructPropertyPage(page, 1058, (nint)(delegate*<CWizardRaid1Duplicate*, AFX_MSGMAP*>)&Raid1DuplicateMessageMap, (nint)(delegate*<CWizardRaid1Duplicate*, CDataExchange*, void>)&BindRaid1DuplicateControls, 0, (nint)(delegate*<CWizardRaid1Duplicate*, int>)&Raid1DuplicateSetActive, (nint)(delegate*<CWizardRaid1Duplicate*, int>)&Raid1DuplicateKillActive, (nint)(delegate*<CWizardRaid1Duplicate*, int>)&Raid1DuplicateNext, (nint)(delegate*<CWizardRaid1Duplicate*, int>)&Raid1DuplicateBack);
		return page;
	}

	internal static AFX_MSGMAP* GetRaid1DuplicateThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal static CWizardRaid1SelDisks* ConstructRaid1SelectDisksPage(CWizardRaid1SelDisks* page)
	{
		ConstructPropertyPage(page, 1059, (nint)(delegate*<CWizardRaid1SelDisks*, AFX_MSGMAP*>)&Raid1SelectDisksMessageMap, (nint)(delegate*<CWizardRaid1SelDisks*, CDataExchange*, void>)&BindRaid1SelectDisksControls, (nint)(delegate*<CWizardRaid1SelDisks*, int>)&Raid1SelectDisksInit, (nint)(delegate*<CWizardRaid1SelDisks*, int>)&Raid1SelectDisksSetActive, (nint)(delegate*<CWizardRaid1SelDisks*, int>)&Raid1SelectDisksKillActive, (nint)(delegate*<CWizardRaid1SelDisks*, int>)&Raid1SelectDisksNext, (nint)(delegate*<CWizardRaid1SelDisks*, int>)&Raid1SelectDisksBack);
		return page;
	}

	internal static AFX_MSGMAP* GetRaid1SelectDisksThisMessageMap()
	{
		if (raid1SelectDisksMessageMap == null)
		{
			// Same layout as the RAID 0 disk page, with its own controls: lists 1174 and 1177, add
			// button 1175 and remove button 1176.
			raid1SelectDisksMessageMap = BuildMessageMap(78, -101, 1174, (nint)(delegate*<CWizardRaid1SelDisks*, tagNMHDR*, int*, void>)&Raid1OnSourceListChanged, 78, -101, 1177, (nint)(delegate*<CWizardRaid1SelDisks*, tagNMHDR*, int*, void>)&Raid1OnTargetListChanged, 273, 0, 1175, (nint)(delegate*<CWizardRaid1SelDisks*, void>)&Raid1AddDisk, 273, 0, 1176, (nint)(delegate*<CWizardRaid1SelDisks*, void>)&Raid1RemoveDisk);
		}
		return raid1SelectDisksMessageMap;
	}

	internal static int Raid1SelectDisksSetActive(CWizardRaid1SelDisks* page)
	{
		ShowDiskLists((CPropertyPage*)page, 1175, 1176);
		return PropertyPageOnSetActive((CPropertyPage*)page);
	}

	internal static void Raid1AddDisk(CWizardRaid1SelDisks* page)
	{
		// This uses the same wizard lists as Raid0AddDisk, so a choice made on one disk page shows
		// on the other.
		MoveSelectedDisk(*(int*)((nint)page + 252), 50336, 13604, 87056, 13608);
		ShowDiskLists((CPropertyPage*)page, 1175, 1176);
	}

	internal static void Raid1RemoveDisk(CWizardRaid1SelDisks* page)
	{
		MoveSelectedDisk(*(int*)((nint)page + 168), 87056, 13608, 50336, 13604);
		ShowDiskLists((CPropertyPage*)page, 1175, 1176);
	}

	internal static CWizardRaid1SelSource* ConstructRaid1SelectSourcePage(CWizardRaid1SelSource* page)
	{
		// The set-active slot takes the shared ShowOfferedDiskList, cast to the base page type, so
		// the offered list is redrawn each time this page shows.
		ConstructPropertyPage(page, 1060, (nint)(delegate*<CWizardRaid1SelSource*, AFX_MSGMAP*>)&Raid1SelectSourceMessageMap, (nint)(delegate*<CWizardRaid1SelSource*, CDataExchange*, void>)&BindRaid1SelectSourceControls, (nint)(delegate*<CWizardRaid1SelSource*, int>)&Raid1SelectSourceInit, (nint)(delegate*<CPropertyPage*, int>)&ShowOfferedDiskList, (nint)(delegate*<CWizardRaid1SelSource*, int>)&Raid1SelectSourceKillActive, (nint)(delegate*<CWizardRaid1SelSource*, int>)&Raid1SelectSourceNext);
		return page;
	}

	internal static AFX_MSGMAP* GetRaid1SelectSourceThisMessageMap()
	{
		if (raid1SelectSourceMessageMap == null)
		{
			// One WM_NOTIFY entry handles row changes in list 1167, and one click entry handles
			// the remove button.
			raid1SelectSourceMessageMap = BuildMessageMap(78, -101, 1167, (nint)(delegate*<CWizardRaid1SelSource*, tagNMHDR*, int*, void>)&Raid1SelectSourceListChanged, 273, 0, SourceRemoveButton, (nint)(delegate*<CWizardRaid1SelSource*, int>)&Raid1SelectSourceRemoveDisk);
		}
		return raid1SelectSourceMessageMap;
	}

	internal static CWizardRaid1SelTarget* ConstructRaid1SelectTargetPage(CWizardRaid1SelTarget* page)
	{
		// Template 1061 has the same slot layout as the source page, including ShowOfferedDiskList
		// for set-active.
		ConstructPropertyPage(page, 1061, (nint)(delegate*<CWizardRaid1SelTarget*, AFX_MSGMAP*>)&Raid1SelectTargetMessageMap, (nint)(delegate*<CWizardRaid1SelTarget*, CDataExchange*, void>)&BindRaid1SelectTargetControls, (nint)(delegate*<CWizardRaid1SelTarget*, int>)&Raid1SelectTargetInit, (nint)(delegate*<CPropertyPage*, int>)&ShowOfferedDiskList, (nint)(delegate*<CWizardRaid1SelTarget*, int>)&Raid1SelectTargetKillActive, (nint)(delegate*<CWizardRaid1SelTarget*, int>)&Raid1SelectTargetNext);
		return page;
	}

	internal static AFX_MSGMAP* GetRaid1SelectTargetThisMessageMap()
	{
		if (raid1SelectTargetMessageMap == null)
		{
			// The only entry handles row changes in list 1168; no button is mapped on this page.
			raid1SelectTargetMessageMap = BuildMessageMap(78, -101, 1168, (nint)(delegate*<CWizardRaid1SelTarget*, tagNMHDR*, int*, void>)&Raid1SelectTargetListChanged);
		}
		return raid1SelectTargetMessageMap;
	}

	internal static CWizardRaid1RebuildRate* ConstructRaid1RebuildRatePage(CWizardRaid1RebuildRate* page)
	{
		// Template 1062 has set-active, kill-active, next and back handlers but no init handler.
		ConstructPropertyPage(page, 1062, (nint)(delegate*<CWizardRaid1RebuildRate*, AFX_MSGMAP*>)&Raid1RebuildRateMessageMap, (nint)(delegate*<CWizardRaid1RebuildRate*, CDataExchange*, void>)&BindRaid1RebuildRateControls, 0, (nint)(delegate*<CWizardRaid1RebuildRate*, int>)&Raid1RebuildRateSetActive, (nint)(delegate*<CWizardRaid1RebuildRate*, int>)&Raid1RebuildRateKillActive, (nint)(delegate*<CWizardRaid1RebuildRate*, int>)&Raid1RebuildRateNext, (nint)(delegate*<CWizardRaid1RebuildRate*, int>)&Raid1RebuildRateBack);
		return page;
	}

	internal static AFX_MSGMAP* GetRaid1RebuildRateThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal static CWizardRaid1CreateNoDup* ConstructRaid1CreateNoDupPage(CWizardRaid1CreateNoDup* page)
	{
		// Template 1063 has only kill-active and finish handlers, like the RAID 0 create page.
		ConstructPropertyPage(page, 1063, (nint)(delegate*<CWizardRaid1CreateNoDup*, AFX_MSGMAP*>)&Raid1CreateNoDupMessageMap, (nint)(delegate*<CWizardRaid1CreateNoDup*, CDataExchange*, void>)&BindRaid1CreateNoDupControls, 0, 0, (nint)(delegate*<CWizardRaid1CreateNoDup*, int>)&Raid1CreateNoDupKillActive, 0, 0, (nint)(delegate*<CWizardRaid1CreateNoDup*, int>)&Raid1CreateNoDupFinish);
		return page;
	}

	internal static AFX_MSGMAP* GetRaid1CreateNoDupThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal static CWizardRaid1CreateDup* ConstructRaid1CreateDupPage(CWizardRaid1CreateDup* page)
	{
		// Template 1064 has the same kill-active and finish layout as template 1063.
		ConstructPropertyPage(page, 1064, (nint)(delegate*<CWizardRaid1CreateDup*, AFX_MSGMAP*>)&Raid1CreateDupMessageMap, (nint)(delegate*<CWizardRaid1CreateDup*, CDataExchange*, void>)&BindRaid1CreateDupControls, 0, 0, (nint)(delegate*<CWizardRaid1CreateDup*, int>)&Raid1CreateDupKillActive, 0, 0, (nint)(delegate*<CWizardRaid1CreateDup*, int>)&Raid1CreateDupFinish);
		return page;
	}

	internal static AFX_MSGMAP* GetRaid1CreateDupThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal static CWizardRaid1Spare* ConstructRaid1SparePage(CWizardRaid1Spare* page)
	{
		// Template 1065 has set-active, kill-active and next handlers, with no back or finish
		// handler.
		ConstructPropertyPage(page, 1065, (nint)(delegate*<CWizardRaid1Spare*, AFX_MSGMAP*>)&Raid1SpareMessageMap, (nint)(delegate*<CWizardRaid1Spare*, CDataExchange*, void>)&BindRaid1SpareControls, 0, (nint)(delegate*<CWizardRaid1Spare*, int>)&Raid1SpareSetActive, (nint)(delegate*<CWizardRaid1Spare*, int>)&Raid1SpareKillActive, (nint)(delegate*<CWizardRaid1Spare*, int>)&Raid1SpareNext);
		return page;
	}

	internal static AFX_MSGMAP* GetRaid1SpareThisMessageMap()
	{
		return BuildMessageMap();
	}

	internal static void AddListRow(CListCtrl* list, int row, char* text)
	{
		// 64 bytes holds an LVITEMW on 64-bit. Only the mask at 0, iItem at 4 and pszText at 24
		// are written.
		byte* item = stackalloc byte[64];
		*(uint*)item = 1U; // LVIF_TEXT
		*(int*)(item + 4) = row;
		*(char**)(item + 24) = text;
		// The list control's window handle is read from +32 of the CListCtrl.
		SendMessageW(*(int*)((nint)list + 32), 4173, 0, item); // LVM_INSERTITEMW
	}

	/// <summary>
	/// Shows the records of one wizard disk list as the rows of a list control, with the device page's text.
	/// </summary>
	internal static void ShowDiskList(CListCtrl* list, int listOffset, int countOffset)
	{
		// 4105 is LVM_DELETEALLITEMS, so the rows are rebuilt from scratch and row i always
		// matches record i.
		SendMessageW(*(int*)((nint)list + 32), 4105, 0, 0);
		for (int index = 0; index < *(int*)((nint)theRaidWizard + countOffset); index++)
		{
			// The int is storage for a CString that FillDeviceStrings fills from the record's
			// device, which starts 12 bytes in. Example: offered record 3 has its device at 50336
			// + 3 × 612 + 12 = 52184.
			int deviceText = 0;
			FillDeviceStrings(null, (TheDevice_t*)((nint)theRaidWizard + listOffset + index * 612 + 12), (CStringT*)&deviceText);
			AddListRow(list, index, SimpleStringGetString((CSimpleStringT*)&deviceText));
		}
	}

	/// <summary>
	/// The two-list disk pages show the offered disks at 220 and the picked ones at 136; with the lists
	/// refilled no row is selected, so both buttons wait for the list-change handlers again.
	/// </summary>
	internal static void ShowDiskLists(CPropertyPage* page, int addButton, int removeButton)
	{
		ShowDiskList((CListCtrl*)((nint)page + 220), 50336, 13604);
		ShowDiskList((CListCtrl*)((nint)page + 136), 87056, 13608);
		WndEnableWindow(WndGetDlgItem((CWnd*)page, addButton), 0);
		WndEnableWindow(WndGetDlgItem((CWnd*)page, removeButton), 0);
	}

	/// <summary>
	/// The source and target pages show the offered disks in their one list at 136.
	/// </summary>
	internal static int ShowOfferedDiskList(CPropertyPage* page)
	{
		// There is no picked list here; these pages choose from the offered records directly.
		ShowDiskList((CListCtrl*)((nint)page + 136), 50336, 13604);
		return PropertyPageOnSetActive(page);
	}

	/// <summary>
	/// Moves the record selected in a list control from one wizard disk list to the end of another, the way
	/// Raid1SelectSourceRemoveDisk does: the later records move down one slot and both counts follow.
	/// </summary>
	internal static void MoveSelectedDisk(int listHandle, int sourceOffset, int sourceCountOffset, int targetOffset, int targetCountOffset)
	{
		// This is the first selected row of the given list. Because ShowDiskList inserts record i
		// as row i, it is also the index into the source list.
		int selected = SendMessageW(listHandle, 4108, uint.MaxValue, 2);
		// The target slot is at the current target count, just past that list's last record.
		DiskInfo* movedDisk = (DiskInfo*)((nint)theRaidWizard + targetOffset + *(int*)((nint)theRaidWizard + targetCountOffset) * 612);
		// The copy to the target must happen before the shift below, which overwrites the selected
		// slot.
		CopyDiskInfo(movedDisk, (DiskInfo*)((nint)theRaidWizard + sourceOffset + selected * 612));
		*(int*)((nint)theRaidWizard + targetCountOffset) += 1;
		// Each later record is copied one slot down to close the gap. With 4 source records and
		// selection 1, slot 1 takes record 2 and slot 2 takes record 3, and the count then drops
		// to 3.
		for (int index = selected; index < *(int*)((nint)theRaidWizard + sourceCountOffset) - 1; index++)
		{
			CopyDiskInfo((DiskInfo*)((nint)theRaidWizard + sourceOffset + index * 612), (DiskInfo*)((nint)theRaidWizard + sourceOffset + (index + 1) * 612));
		}
		*(int*)((nint)theRaidWizard + sourceCountOffset) -= 1;
	}

	/// <summary>
	/// Copies a 600-byte device record; its strings are immutable CStrings, shared by the copy.
	/// </summary>
	internal static TheDevice_t* CopyDevice(TheDevice_t* target, TheDevice_t* source)
	{
		// FillControllerDisks uses this to place a device 12 bytes into a 612-byte disk record.
		Buffer.MemoryCopy(source, target, 600, 600);
		return target;
	}

	internal static TheDevice_t* ConstructDevice(TheDevice_t* theDev)
	{
		// All 600 bytes are zeroed, so fields such as +532 start at 0.
		new Span<byte>(theDev, 600).Clear();
		return theDev;
	}

	/// <summary>
	/// Only the ints at +532 and +536 are cleared, and the rest of the record keeps its bytes. A
	/// zero at +532 is what FillControllerDisks skips.
	/// </summary>
	internal static void DestroyDevice(TheDevice_t* theDev)
	{
		*(int*)((nint)theDev + 532) = 0;
		*(int*)((nint)theDev + 536) = 0;
	}

	/// <summary>
	/// Creates the array the wizard describes on the controller: controller (+7444), set type (+7452), the
	/// members (+7480, count +7464), rebuild rate (+7476), duplicate (+7468) and spare (+7472) flags.
	/// </summary>
	internal static int CreateRaidArray(CWizardRaid* wizard)
	{
		// The members come from the ten-slot area at 7480, the first slots CreateRaidWizard
		// resets. The controller's result is returned unchanged.
		return ControllerCreateArray(*(int*)((nint)wizard + 7444), *(int*)((nint)wizard + 7452), (DiskInfo*)((nint)wizard + 7480), *(int*)((nint)wizard + 7464), *(int*)((nint)wizard + 7476), *(int*)((nint)wizard + 7468), *(int*)((nint)wizard + 7472));
	}
}
