/*
 * Handlers for each page of a property-sheet wizard. Every page has a factory that allocates and
 * constructs it, a runtime-class accessor, a message-map accessor, a control binder, and
 * kill-active, next and back handlers. The pages share no state of their own; they read and write
 * int fields of the global theRaidWizard at fixed byte offsets. These hold the action control ID at
 * 7448, a set-type value at 7452, flags at 7468 and 7472, a rate at 7476, and three 60-slot lists of
 * 612-byte DiskInfo records at 13616, 50336 and 87056, with counts at 13600, 13604 and 13608. The
 * disk pages' Back handlers and the source and target pages' Next handlers copy the 13616 list into
 * the 50336 list. The disk pages' Next handlers copy the 87056 records into the members at 7480,
 * then pass a page index to PropertySheetSetActivePage before returning PropertyPageOnWizardNext's
 * result.
 */
using System;

internal unsafe partial class Module1 {
    /// <summary>
    /// Forwards to PropertyPageOnKillActive with the page cast to its property-page base; every
    /// KillActive handler below does the same.
    /// </summary>
    internal static int OnWizardWelcomeKillActive(CWizardWelcome* page)
    {
        return PropertyPageOnKillActive((CPropertyPage* )page);
    }
    internal static CObject* CreateControllerSelectionPage()
    {
        CWizardSelController* memory = (CWizardSelController* )@new(224);
        CWizardSelController* result = null;
        bool constructed = false;
        try {
            if (memory != null)
                result = ConstructControllerSelectionPage(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&FreeMemory, memory);
            }
        }
        return (CObject* )result;
    }
    /// <summary>
    /// Every Get...Class method returns the same GetObjectRuntimeClass() value, whatever the page type.
    /// </summary>
    internal static CRuntimeClass* GetControllerSelectionClass()
    {
        return GetObjectRuntimeClass();
    }
    /// <summary>
    /// Binds control ID 1149 to the control object embedded 136 bytes into the page.
    /// </summary>
    internal static void BindControllerSelectionControls(CWizardSelController* page, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1149, (CWnd* )((nint)page + 136));
    }
    internal static AFX_MSGMAP* ControllerSelectionMessageMap(CWizardSelController* page)
    {
        return GetControllerSelectionThisMessageMap();
    }
    internal static int ControllerSelectionKillActive(CWizardSelController* page)
    {
        return PropertyPageOnKillActive((CPropertyPage* )page);
    }
    /// <summary>
    /// Copies the int at page offset 220 into wizard offset 7444 before PropertyPageOnWizardBack
    /// runs, so later pages can read the value from the wizard instead of from this page.
    /// </summary>
    internal static int ControllerSelectionNext(CWizardSelController* page)
    {
        *(int* )((nint)theRaidWizard + 7444) = *(int* )((nint)page + 220);
        return PropertyPageOnWizardBack((CPropertyPage* )page);
    }
    /// <summary>
    /// Passes page index 1 to PropertySheetSetActivePage on the wizard sheet, then returns
    /// PropertyPageOnWizardNext's result.
    /// </summary>
    internal static int ControllerSelectionBack(CWizardSelController* page)
    {
        PropertySheetSetActivePage((CPropertySheet* )theRaidWizard, 1);
        return PropertyPageOnWizardNext((CPropertyPage* )page);
    }
    /// <summary>
    /// Same factory shape, with 136 bytes constructed by ConstructActionSelectionPage.
    /// </summary>
    internal static CObject* CreateActionSelectionPage()
    {
        CWizardSelAction* memory = (CWizardSelAction* )@new(136);
        CWizardSelAction* result = null;
        bool constructed = false;
        try {
            if (memory != null)
                result = ConstructActionSelectionPage(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&FreeMemory, memory);
            }
        }
        return (CObject* )result;
    }
    internal static CRuntimeClass* GetActionSelectionClass()
    {
        return GetObjectRuntimeClass();
    }
    internal static void BindActionSelectionControls(CWizardSelAction* page, CDataExchange* pDX)
    {
    }
    internal static AFX_MSGMAP* ActionSelectionMessageMap(CWizardSelAction* page)
    {
        return GetActionSelectionThisMessageMap();
    }
    /// <summary>
    /// Posts message 1136 with lParam 3 to the window whose handle is stored at wizard offset 32.
    /// Then sets controls 1150 and 1151 from the ID that ActionSelectionNext saved at 7448. Only
    /// the value 1150 gives 1150 the 1; any other value, including an unset 0, gives 1151 the 1.
    /// </summary>
    internal static int ActionSelectionSetActive(CWizardSelAction* page)
    {
        PostMessageW(*(int* )((nint)theRaidWizard + 32), 1136, 0, 3);
        if (*(int* )((nint)theRaidWizard + 7448) == 1150) {
            WndCheckDlgButton((CWnd* )page, 1151, 0);
            WndCheckDlgButton((CWnd* )page, 1150, 1);
        }
        else {
            WndCheckDlgButton((CWnd* )page, 1151, 1);
            WndCheckDlgButton((CWnd* )page, 1150, 0);
        }
        return PropertyPageOnSetActive((CPropertyPage* )page);
    }
    internal static int ActionSelectionKillActive(CWizardSelAction* page)
    {
        return PropertyPageOnKillActive((CPropertyPage* )page);
    }
    /// <summary>
    /// Control 1151 is tested first. Its ID, or 1150 otherwise, is stored at 7448 and page index 3
    /// or 2 goes to PropertySheetSetActivePage. Storing the ID itself lets ActionSelectionSetActive
    /// compare it directly.
    /// </summary>
    internal static int ActionSelectionNext(CWizardSelAction* page)
    {
        if (WndIsDlgButtonChecked((CWnd* )page, 1151) != 0) {
            *(int* )((nint)theRaidWizard + 7448) = 1151;
            PropertySheetSetActivePage((CPropertySheet* )theRaidWizard, 3);
        }
        else {
            *(int* )((nint)theRaidWizard + 7448) = 1150;
            PropertySheetSetActivePage((CPropertySheet* )theRaidWizard, 2);
        }
        return PropertyPageOnWizardNext((CPropertyPage* )page);
    }
    /// <summary>
    /// Same factory shape, with 304 bytes constructed by ConstructCreateRaidSetPage.
    /// </summary>
    internal static CObject* CreateCreateRaidSetPage()
    {
        CWizardCreateRaidSet* memory = (CWizardCreateRaidSet* )@new(304);
        CWizardCreateRaidSet* result = null;
        bool constructed = false;
        try {
            if (memory != null)
                result = ConstructCreateRaidSetPage(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&FreeMemory, memory);
            }
        }
        return (CObject* )result;
    }
    internal static CRuntimeClass* GetCreateRaidSetClass()
    {
        return GetObjectRuntimeClass();
    }
    /// <summary>
    /// Binds 1158 at offset 136 and 1157 at offset 220. The handles that handlers read at offsets
    /// 168 and 252 are the int 32 bytes into each of these objects, the same place the sheet's
    /// handle sits at wizard offset 32.
    /// </summary>
    internal static void BindCreateRaidSetControls(CWizardCreateRaidSet* page, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1158, (CWnd* )((nint)page + 136));
        DDX_Control(pDX, 1157, (CWnd* )((nint)page + 220));
    }
    internal static AFX_MSGMAP* CreateRaidSetMessageMap(CWizardCreateRaidSet* page)
    {
        return GetCreateRaidSetThisMessageMap();
    }
    internal static int CreateRaidSetKillActive(CWizardCreateRaidSet* page)
    {
        // Sends message 392 to the control at offset 220 and saves the reply at 7452. Because this
        // runs when the page is left, 7452 keeps the value as it stood then, and
        // Raid0StripeSizeNext later branches on it.
        *(int* )((nint)theRaidWizard + 7452) = SendMessageW(*(int* )((nint)page + 252), 392, 0, 0);
        return PropertyPageOnKillActive((CPropertyPage* )page);
    }
    /// <summary>
    /// Returns the fixed value 1052 without calling any base handler.
    /// </summary>
    internal static int CreateRaidSetBack(CWizardCreateRaidSet* page)
    {
        return 1052;
    }
    internal static int CreateRaidSetNext(CWizardCreateRaidSet* page)
    {
        // Queries the same control again rather than using 7452. A reply of 0 or 2 passes page
        // index 4 to PropertySheetSetActivePage; 1 returns 1058 at once without calling
        // PropertyPageOnWizardNext; any other reply, including a negative one, passes index 15.
        int selectedType = SendMessageW(*(int* )((nint)page + 252), 392, 0, 0);
        if (selectedType == 0 || selectedType == 2) {
            PropertySheetSetActivePage((CPropertySheet* )theRaidWizard, 4);
        }
        else if (selectedType == 1) {
            return 1058;
        }
        else {
            PropertySheetSetActivePage((CPropertySheet* )theRaidWizard, 15);
        }
        return PropertyPageOnWizardNext((CPropertyPage* )page);
    }
    /// <summary>
    /// Same factory shape, with 220 bytes constructed by ConstructRaid0StripeSizePage.
    /// </summary>
    internal static CObject* CreateRaid0StripeSizePage()
    {
        CWizardRaid0StripeSize* memory = (CWizardRaid0StripeSize* )@new(220);
        CWizardRaid0StripeSize* result = null;
        bool constructed = false;
        try {
            if (memory != null)
                result = ConstructRaid0StripeSizePage(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&FreeMemory, memory);
            }
        }
        return (CObject* )result;
    }
    internal static CRuntimeClass* GetRaid0StripeSizeClass()
    {
        return GetObjectRuntimeClass();
    }
    internal static void BindRaid0StripeSizeControls(CWizardRaid0StripeSize* page, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1159, (CWnd* )((nint)page + 136));
    }
    internal static AFX_MSGMAP* Raid0StripeSizeMessageMap(CWizardRaid0StripeSize* page)
    {
        return GetRaid0StripeSizeThisMessageMap();
    }
    /// <summary>
    /// Posts the same 1136 message with lParam 3 to the sheet window, then returns
    /// PropertyPageOnSetActive's result.
    /// </summary>
    internal static int Raid0StripeSizeSetActive(CWizardRaid0StripeSize* page)
    {
        PostMessageW(*(int* )((nint)theRaidWizard + 32), 1136, 0, 3);
        return PropertyPageOnSetActive((CPropertyPage* )page);
    }
    internal static int Raid0StripeSizeBack(CWizardRaid0StripeSize* page)
    {
        return 1053;
    }
    internal static int Raid0StripeSizeNext(CWizardRaid0StripeSize* page)
    {
        // Reads the value CreateRaidSetKillActive saved. 0 goes to page index 5 and 2 goes to index 17.
        // Any other value calls no PropertySheetSetActivePage and only returns
        // PropertyPageOnWizardNext's result.
        int selectedType = *(int* )((nint)theRaidWizard + 7452);
        if (selectedType == 0) {
            PropertySheetSetActivePage((CPropertySheet* )theRaidWizard, 5);
        }
        else if (selectedType == 2) {
            PropertySheetSetActivePage((CPropertySheet* )theRaidWizard, 17);
        }
        return PropertyPageOnWizardNext((CPropertyPage* )page);
    }
    /// <summary>
    /// Same factory shape, with 304 bytes constructed by ConstructRaid0SelectDisksPage.
    /// </summary>
    internal static CObject* CreateRaid0SelectDisksPage()
    {
        CWizardRaid0SelDisks* memory = (CWizardRaid0SelDisks* )@new(304);
        CWizardRaid0SelDisks* result = null;
        bool constructed = false;
        try {
            if (memory != null)
                result = ConstructRaid0SelectDisksPage(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&FreeMemory, memory);
            }
        }
        return (CObject* )result;
    }
    internal static CRuntimeClass* GetRaid0SelectDisksClass()
    {
        return GetObjectRuntimeClass();
    }
    internal static void BindRaid0SelectDisksControls(CWizardRaid0SelDisks* page, CDataExchange* pDX)
    {
        // Binds two list controls; the handlers below reach the one at 136 through offset 168 and
        // the one at 220 through offset 252.
        DDX_Control(pDX, 1202, (CWnd* )((nint)page + 136));
        DDX_Control(pDX, 1201, (CWnd* )((nint)page + 220));
    }
    internal static AFX_MSGMAP* Raid0SelectDisksMessageMap(CWizardRaid0SelDisks* page)
    {
        return GetRaid0SelectDisksThisMessageMap();
    }
    /// <summary>
    /// After DialogOnInitDialog, passes 0 through WndEnableWindow for controls 1376 and 1377. Both
    /// keep that value until one of the list-change handlers below runs; it always returns 1.
    /// </summary>
    internal static int Raid0SelectDisksInit(CWizardRaid0SelDisks* page)
    {
        DialogOnInitDialog((CDialog* )page);
        WndEnableWindow(WndGetDlgItem((CWnd* )page, 1376), 0);
        WndEnableWindow(WndGetDlgItem((CWnd* )page, 1377), 0);
        return 1;
    }
    internal static int Raid0SelectDisksKillActive(CWizardRaid0SelDisks* page)
    {
        return PropertyPageOnKillActive((CPropertyPage* )page);
    }
    /// <summary>
    /// Resets the count at 13608 to 0 and copies the count at 13600 into 13604. Then copies each of
    /// the first 13600 records of the 13616 list into the same slot of the 50336 list and returns
    /// 1055. Example: with a count of 3, slots at byte offsets 0, 612 and 1224 from each base are
    /// copied.
    /// </summary>
    internal static int Raid0SelectDisksBack(CWizardRaid0SelDisks* page)
    {
        *(int* )((nint)theRaidWizard + 13608) = 0;
        *(int* )((nint)theRaidWizard + 13604) = *(int* )((nint)theRaidWizard + 13600);
        DiskInfo* target;
        DiskInfo* source;
        int offset;
        int index = 0;
        // The do-while runs only under this guard, so a count of 0 copies nothing but the counts
        // are still reset.
        if ((0 < *(int* )((nint)theRaidWizard + 13600)))
        {
            offset = 0;
            do
            {
                CWizardRaid* entry = (CWizardRaid* )((nint)theRaidWizard + offset);
                source = (DiskInfo* )((nint)entry + 13616);
                // The bases 13616 and 50336 are 36720 bytes apart, exactly 60 records of 612
                // bytes; 87056 lies the same distance past 50336.
                target = (DiskInfo* )((nint)entry + 50336);
                *(int* )target = *(int* )source;
                *(int* )((nint)target + 4) = *(int* )((nint)source + 4);
                *(int* )((nint)target + 8) = *(int* )((nint)source + 8);
                // The three leading ints are copied field by field and the device member at offset
                // 12 goes through CopyDevice, the same steps CopyDiskInfo takes.
                CopyDevice((TheDevice_t* )((nint)target + 12), (TheDevice_t* )((nint)source + 12));
                index = index + 1;
                offset = offset + 612;
            }             while ((index < *(int* )((nint)theRaidWizard + 13600)));
        }
        return 1055;
    }
    /// <summary>
    /// Copies a DiskInfo record: ints at offsets 0, 4 and 8 directly, the member at offset 12
    /// through CopyDevice. Returns target.
    /// </summary>
    internal static DiskInfo* CopyDiskInfo(DiskInfo* target, DiskInfo* source)
    {
        *(int* )target = *(int* )source;
        *(int* )((nint)target + 4) = *(int* )((nint)source + 4);
        *(int* )((nint)target + 8) = *(int* )((nint)source + 8);
        CopyDevice((TheDevice_t* )((nint)target + 12), (TheDevice_t* )((nint)source + 12));
        return target;
    }
    /// <summary>
    /// Copies the first 13608 records of the 87056 list into slots starting at wizard offset 7480,
    /// 612 bytes apart. Then copies the count at 13608 into 7464 and passes page index 6 to
    /// PropertySheetSetActivePage.
    /// </summary>
    internal static int Raid0SelectDisksNext(CWizardRaid0SelDisks* page)
    {
        DiskInfo* target;
        DiskInfo* source;
        int offset;
        int index = 0;
        // A count of 0 skips the copy, but 7464 is still set to 0 below.
        if ((0 < *(int* )((nint)theRaidWizard + 13608)))
        {
            offset = 0;
            do
            {
                CWizardRaid* entry = (CWizardRaid* )((nint)theRaidWizard + offset);
                source = (DiskInfo* )((nint)entry + 87056);
                target = (DiskInfo* )((nint)entry + 7480);
                *(int* )target = *(int* )source;
                *(int* )((nint)target + 4) = *(int* )((nint)source + 4);
                *(int* )((nint)target + 8) = *(int* )((nint)source + 8);
                CopyDevice((TheDevice_t* )((nint)target + 12), (TheDevice_t* )((nint)source + 12));
                index = index + 1;
                offset = offset + 612;
            }             while ((index < *(int* )((nint)theRaidWizard + 13608)));
        }
        *(int* )((nint)theRaidWizard + 7464) = *(int* )((nint)theRaidWizard + 13608);
        PropertySheetSetActivePage((CPropertySheet* )theRaidWizard, 6);
        return PropertyPageOnWizardNext((CPropertyPage* )page);
    }
    /// <summary>
    /// Calls ConstructDevice on the device member at offset 12 and returns the same record pointer.
    /// </summary>
    internal static DiskInfo* ResetDiskDevice(DiskInfo* disk)
    {
        ConstructDevice((TheDevice_t* )((nint)disk + 12));
        return disk;
    }
    /// <summary>
    /// Calls DestroyDevice on the device member at offset 12.
    /// </summary>
    internal static void ReleaseDiskDevice(DiskInfo* disk)
    {
        DestroyDevice((TheDevice_t* )((nint)disk + 12));
    }
    /// <summary>
    /// Sends message 4108 to the list whose handle is at page offset 252, with start value
    /// uint.MaxValue (-1 as an int) and flag 2. Any reply other than -1 passes 1 through
    /// WndEnableWindow for control 1376; a reply of -1 passes 0. *pResult is 0 either way.
    /// </summary>
    internal static void Raid0OnSourceListChanged(CWizardRaid0SelDisks* page, tagNMHDR* pNMHDR, int* pResult)
    {
        if (SendMessageW(*(int* )((nint)page + 252), 4108, uint.MaxValue, 2) != -1) {
            WndEnableWindow(WndGetDlgItem((CWnd* )page, 1376), 1);
        }
        else {
            WndEnableWindow(WndGetDlgItem((CWnd* )page, 1376), 0);
        }
        *pResult = 0;
    }
    /// <summary>
    /// Same test on the list whose handle is at offset 168, driving control 1377 instead.
    /// </summary>
    internal static void Raid0OnTargetListChanged(CWizardRaid0SelDisks* page, tagNMHDR* pNMHDR, int* pResult)
    {
        if (SendMessageW(*(int* )((nint)page + 168), 4108, uint.MaxValue, 2) != -1) {
            WndEnableWindow(WndGetDlgItem((CWnd* )page, 1377), 1);
        }
        else {
            WndEnableWindow(WndGetDlgItem((CWnd* )page, 1377), 0);
        }
        *pResult = 0;
    }
    /// <summary>
    /// Same factory shape, with 220 bytes constructed by ConstructRaid0CreatePage.
    /// </summary>
    internal static CObject* CreateRaid0CreatePage()
    {
        CWizardRaid0Create* memory = (CWizardRaid0Create* )@new(220);
        CWizardRaid0Create* result = null;
        bool constructed = false;
        try {
            if (memory != null)
                result = ConstructRaid0CreatePage(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&FreeMemory, memory);
            }
        }
        return (CObject* )result;
    }
    internal static CRuntimeClass* GetRaid0CreateClass()
    {
        return GetObjectRuntimeClass();
    }
    internal static void BindRaid0CreateControls(CWizardRaid0Create* page, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1164, (CWnd* )((nint)page + 136));
    }
    internal static AFX_MSGMAP* Raid0CreateMessageMap(CWizardRaid0Create* page)
    {
        return GetRaid0CreateThisMessageMap();
    }
    internal static int Raid0CreateKillActive(CWizardRaid0Create* page)
    {
        return PropertyPageOnKillActive((CPropertyPage* )page);
    }
    /// <summary>
    /// Calls CreateRaidArray on the wizard, then returns 1055, the same value Raid0SelectDisksBack
    /// returns.
    /// </summary>
    internal static int Raid0CreateFinish(CWizardRaid0Create* page)
    {
        CreateRaidArray(theRaidWizard);
        return 1055;
    }
    /// <summary>
    /// Same factory shape, with 136 bytes constructed by ConstructRaid1DuplicatePage.
    /// </summary>
    internal static CObject* CreateRaid1DuplicatePage()
    {
        CWizardRaid1Duplicate* memory = (CWizardRaid1Duplicate* )@new(136);
        CWizardRaid1Duplicate* result = null;
        bool constructed = false;
        try {
            if (memory != null)
                result = ConstructRaid1DuplicatePage(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&FreeMemory, memory);
            }
        }
        return (CObject* )result;
    }
    internal static CRuntimeClass* GetRaid1DuplicateClass()
    {
        return GetObjectRuntimeClass();
    }
    internal static void BindRaid1DuplicateControls(CWizardRaid1Duplicate* page, CDataExchange* pDX)
    {
    }
    internal static AFX_MSGMAP* Raid1DuplicateMessageMap(CWizardRaid1Duplicate* page)
    {
        return GetRaid1DuplicateThisMessageMap();
    }
    /// <summary>
    /// After the 1136 post, sets controls 1166 and 1167 from the flag at 7468. Nonzero gives 1166
    /// the 1; zero gives 1167 the 1. Raid1DuplicateNext writes this flag.
    /// </summary>
    internal static int Raid1DuplicateSetActive(CWizardRaid1Duplicate* page)
    {
        PostMessageW(*(int* )((nint)theRaidWizard + 32), 1136, 0, 3);
        if (*(int* )((nint)theRaidWizard + 7468) != 0) {
            WndCheckDlgButton((CWnd* )page, 1166, 1);
            WndCheckDlgButton((CWnd* )page, 1167, 0);
        }
        else {
            WndCheckDlgButton((CWnd* )page, 1166, 0);
            WndCheckDlgButton((CWnd* )page, 1167, 1);
        }
        return PropertyPageOnSetActive((CPropertyPage* )page);
    }
    internal static int Raid1DuplicateKillActive(CWizardRaid1Duplicate* page)
    {
        return PropertyPageOnKillActive((CPropertyPage* )page);
    }
    internal static int Raid1DuplicateBack(CWizardRaid1Duplicate* page)
    {
        return 1053;
    }
    internal static int Raid1DuplicateNext(CWizardRaid1Duplicate* page)
    {
        // Stores control 1166's state in 7468 as 1 or 0. 1 selects page index 13 and 0 selects 11;
        // Raid1SelectSourceNext also branches on this flag.
        if (WndIsDlgButtonChecked((CWnd* )page, 1166) != 0) {
            *(int* )((nint)theRaidWizard + 7468) = 1;
            PropertySheetSetActivePage((CPropertySheet* )theRaidWizard, 13);
        }
        else {
            *(int* )((nint)theRaidWizard + 7468) = 0;
            PropertySheetSetActivePage((CPropertySheet* )theRaidWizard, 11);
        }
        return PropertyPageOnWizardNext((CPropertyPage* )page);
    }
    /// <summary>
    /// Same factory shape, with 304 bytes constructed by ConstructRaid1SelectDisksPage.
    /// </summary>
    internal static CObject* CreateRaid1SelectDisksPage()
    {
        CWizardRaid1SelDisks* memory = (CWizardRaid1SelDisks* )@new(304);
        CWizardRaid1SelDisks* result = null;
        bool constructed = false;
        try {
            if (memory != null)
                result = ConstructRaid1SelectDisksPage(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&FreeMemory, memory);
            }
        }
        return (CObject* )result;
    }
    internal static CRuntimeClass* GetRaid1SelectDisksClass()
    {
        return GetObjectRuntimeClass();
    }
    internal static void BindRaid1SelectDisksControls(CWizardRaid1SelDisks* page, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1177, (CWnd* )((nint)page + 136));
        DDX_Control(pDX, 1174, (CWnd* )((nint)page + 220));
    }
    internal static AFX_MSGMAP* Raid1SelectDisksMessageMap(CWizardRaid1SelDisks* page)
    {
        return GetRaid1SelectDisksThisMessageMap();
    }
    /// <summary>
    /// After DialogOnInitDialog, controls 1175 and 1176 start with 0 through WndEnableWindow and
    /// change only in the list-change handlers.
    /// </summary>
    internal static int Raid1SelectDisksInit(CWizardRaid1SelDisks* page)
    {
        DialogOnInitDialog((CDialog* )page);
        WndEnableWindow(WndGetDlgItem((CWnd* )page, 1175), 0);
        WndEnableWindow(WndGetDlgItem((CWnd* )page, 1176), 0);
        return 1;
    }
    internal static int Raid1SelectDisksKillActive(CWizardRaid1SelDisks* page)
    {
        return PropertyPageOnKillActive((CPropertyPage* )page);
    }
    /// <summary>
    /// Same counts reset and 13616-to-50336 copy as Raid0SelectDisksBack, but returns 1058.
    /// </summary>
    internal static int Raid1SelectDisksBack(CWizardRaid1SelDisks* page)
    {
        *(int* )((nint)theRaidWizard + 13608) = 0;
        *(int* )((nint)theRaidWizard + 13604) = *(int* )((nint)theRaidWizard + 13600);
        DiskInfo* target;
        DiskInfo* source;
        int offset;
        int index = 0;
        if ((0 < *(int* )((nint)theRaidWizard + 13600)))
        {
            offset = 0;
            do
            {
                CWizardRaid* entry = (CWizardRaid* )((nint)theRaidWizard + offset);
                source = (DiskInfo* )((nint)entry + 13616);
                target = (DiskInfo* )((nint)entry + 50336);
                *(int* )target = *(int* )source;
                *(int* )((nint)target + 4) = *(int* )((nint)source + 4);
                *(int* )((nint)target + 8) = *(int* )((nint)source + 8);
                CopyDevice((TheDevice_t* )((nint)target + 12), (TheDevice_t* )((nint)source + 12));
                index = index + 1;
                offset = offset + 612;
            }             while ((index < *(int* )((nint)theRaidWizard + 13600)));
        }
        return 1058;
    }
    /// <summary>
    /// Copies the 87056 records into the member slots starting at offset 7480, as
    /// Raid0SelectDisksNext does. Afterwards 7464 takes the count and page index 12 goes to
    /// PropertySheetSetActivePage.
    /// </summary>
    internal static int Raid1SelectDisksNext(CWizardRaid1SelDisks* page)
    {
        DiskInfo* target;
        DiskInfo* source;
        int offset;
        int index = 0;
        if ((0 < *(int* )((nint)theRaidWizard + 13608)))
        {
            offset = 0;
            do
            {
                CWizardRaid* entry = (CWizardRaid* )((nint)theRaidWizard + offset);
                source = (DiskInfo* )((nint)entry + 87056);
                target = (DiskInfo* )((nint)entry + 7480);
                *(int* )target = *(int* )source;
                *(int* )((nint)target + 4) = *(int* )((nint)source + 4);
                *(int* )((nint)target + 8) = *(int* )((nint)source + 8);
                CopyDevice((TheDevice_t* )((nint)target + 12), (TheDevice_t* )((nint)source + 12));
                index = index + 1;
                offset = offset + 612;
            }             while ((index < *(int* )((nint)theRaidWizard + 13608)));
        }
        *(int* )((nint)theRaidWizard + 7464) = *(int* )((nint)theRaidWizard + 13608);
        PropertySheetSetActivePage((CPropertySheet* )theRaidWizard, 12);
        return PropertyPageOnWizardNext((CPropertyPage* )page);
    }
    /// <summary>
    /// Same -1 test on the list at offset 252 as Raid0OnSourceListChanged, driving control 1175.
    /// </summary>
    internal static void Raid1OnSourceListChanged(CWizardRaid1SelDisks* page, tagNMHDR* pNMHDR, int* pResult)
    {
        if (SendMessageW(*(int* )((nint)page + 252), 4108, uint.MaxValue, 2) != -1) {
            WndEnableWindow(WndGetDlgItem((CWnd* )page, 1175), 1);
        }
        else {
            WndEnableWindow(WndGetDlgItem((CWnd* )page, 1175), 0);
        }
        *pResult = 0;
    }
    /// <summary>
    /// Same test on the list at offset 168, driving control 1176.
    /// </summary>
    internal static void Raid1OnTargetListChanged(CWizardRaid1SelDisks* page, tagNMHDR* pNMHDR, int* pResult)
    {
        if (SendMessageW(*(int* )((nint)page + 168), 4108, uint.MaxValue, 2) != -1) {
            WndEnableWindow(WndGetDlgItem((CWnd* )page, 1176), 1);
        }
        else {
            WndEnableWindow(WndGetDlgItem((CWnd* )page, 1176), 0);
        }
        *pResult = 0;
    }
    /// <summary>
    /// Same factory shape, with 220 bytes constructed by ConstructRaid1SelectSourcePage.
    /// </summary>
    internal static CObject* CreateRaid1SelectSourcePage()
    {
        CWizardRaid1SelSource* memory = (CWizardRaid1SelSource* )@new(220);
        CWizardRaid1SelSource* result = null;
        bool constructed = false;
        try {
            if (memory != null)
                result = ConstructRaid1SelectSourcePage(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&FreeMemory, memory);
            }
        }
        return (CObject* )result;
    }
    internal static CRuntimeClass* GetRaid1SelectSourceClass()
    {
        return GetObjectRuntimeClass();
    }
    internal static void BindRaid1SelectSourceControls(CWizardRaid1SelSource* page, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1167, (CWnd* )((nint)page + 136));
    }
    internal static AFX_MSGMAP* Raid1SelectSourceMessageMap(CWizardRaid1SelSource* page)
    {
        return GetRaid1SelectSourceThisMessageMap();
    }
    /// <summary>
    /// Only runs DialogOnInitDialog, then returns 1 regardless of its result.
    /// </summary>
    internal static int Raid1SelectSourceInit(CWizardRaid1SelSource* page)
    {
        DialogOnInitDialog((CDialog* )page);
        return 1;
    }
    internal static int Raid1SelectSourceKillActive(CWizardRaid1SelSource* page)
    {
        return PropertyPageOnKillActive((CPropertyPage* )page);
    }
    /// <summary>
    /// Performs the shared list copy first. The return value then comes from the flag at 7468: 0
    /// yields 1058, any nonzero value yields 1064.
    /// </summary>
    internal static int Raid1SelectSourceNext(CWizardRaid1SelSource* page)
    {
        *(int* )((nint)theRaidWizard + 13608) = 0;
        *(int* )((nint)theRaidWizard + 13604) = *(int* )((nint)theRaidWizard + 13600);
        DiskInfo* target;
        DiskInfo* source;
        int offset;
        int index = 0;
        if ((0 < *(int* )((nint)theRaidWizard + 13600)))
        {
            offset = 0;
            do
            {
                CWizardRaid* entry = (CWizardRaid* )((nint)theRaidWizard + offset);
                source = (DiskInfo* )((nint)entry + 13616);
                target = (DiskInfo* )((nint)entry + 50336);
                *(int* )target = *(int* )source;
                *(int* )((nint)target + 4) = *(int* )((nint)source + 4);
                *(int* )((nint)target + 8) = *(int* )((nint)source + 8);
                CopyDevice((TheDevice_t* )((nint)target + 12), (TheDevice_t* )((nint)source + 12));
                index = index + 1;
                offset = offset + 612;
            }             while ((index < *(int* )((nint)theRaidWizard + 13600)));
        }
        if (*(int* )((nint)theRaidWizard + 7468) == 0) {
            return 1058;
        }
        return 1064;
    }
    /// <summary>
    /// Removes the record selected in the list at offset 168 from the 50336 list. The record is
    /// copied to the end of the 87056 list and the count at 13608 rises by one. The records after it move
    /// down one slot and the count at 13604 falls by one. Finally page index 9 goes to
    /// PropertySheetSetActivePage.
    /// </summary>
    internal static int Raid1SelectSourceRemoveDisk(CWizardRaid1SelSource* page)
    {
        DiskInfo* current;
        DiskInfo* next;
        DiskInfo* removedDisk;
        DiskInfo* selectedDisk;
        int offset;
        int index;
        // Uses the same 4108 query as the list-change handlers; a reply of -1 (no row selected)
        // removes nothing, any other is used directly as the slot index.
        int selected = SendMessageW(*(int* )((nint)page + 168), 4108, uint.MaxValue, 2);
        if (selected < 0) {
            return PropertyPageOnWizardNext((CPropertyPage* )page);
        }
        // Example: a reply of 2 gives 1224, so the record read starts at 50336 + 1224 = 51560.
        int selectedOffset = selected * 612;
        selectedDisk = (DiskInfo* )((nint)theRaidWizard + selectedOffset + 50336);
        removedDisk = (DiskInfo* )((nint)theRaidWizard + *(int* )((nint)theRaidWizard + 13608) * 612 + 87056);
        *(int* )removedDisk = *(int* )selectedDisk;
        *(int* )((nint)removedDisk + 4) = *(int* )((nint)selectedDisk + 4);
        *(int* )((nint)removedDisk + 8) = *(int* )((nint)selectedDisk + 8);
        CopyDevice((TheDevice_t* )((nint)removedDisk + 12), (TheDevice_t* )((nint)selectedDisk + 12));
        *(int* )((nint)theRaidWizard + 13608) += 1;
        index = selected;
        // The shift runs only when the selection is before the last of the 13604 records; removing
        // the last record just lowers the count.
        if ((selected < *(int* )((nint)theRaidWizard + 13604) - 1))
        {
            offset = selectedOffset;
            do
            {
                CWizardRaid* entry = (CWizardRaid* )((nint)theRaidWizard + offset);
                // 50948 is 50336 plus one 612-byte record, so each slot takes its successor.
                // Example: count 4 and selection 1 copy slot 2 into 1 and slot 3 into 2, then the
                // count drops to 3 and slot 3 keeps its old contents.
                next = (DiskInfo* )((nint)entry + 50948);
                current = (DiskInfo* )((nint)entry + 50336);
                *(int* )current = *(int* )next;
                *(int* )((nint)current + 4) = *(int* )((nint)next + 4);
                *(int* )((nint)current + 8) = *(int* )((nint)next + 8);
                CopyDevice((TheDevice_t* )((nint)current + 12), (TheDevice_t* )((nint)next + 12));
                index = index + 1;
                offset = offset + 612;
            }             while ((index < *(int* )((nint)theRaidWizard + 13604) - 1));
        }
        *(int* )((nint)theRaidWizard + 13604) -= 1;
        PropertySheetSetActivePage((CPropertySheet* )theRaidWizard, 9);
        return PropertyPageOnWizardNext((CPropertyPage* )page);
    }
    /// <summary>
    /// Posts 1136 with lParam 3 to the sheet window and reports 0 through pResult; it changes no
    /// wizard field.
    /// </summary>
    internal static void Raid1SelectSourceListChanged(CWizardRaid1SelSource* page, tagNMHDR* pNMHDR, int* pResult)
    {
        PostMessageW(*(int* )((nint)theRaidWizard + 32), 1136, 0, 3);
        *pResult = 0;
    }
    /// <summary>
    /// Same factory shape, with 220 bytes constructed by ConstructRaid1SelectTargetPage.
    /// </summary>
    internal static CObject* CreateRaid1SelectTargetPage()
    {
        CWizardRaid1SelTarget* memory = (CWizardRaid1SelTarget* )@new(220);
        CWizardRaid1SelTarget* result = null;
        bool constructed = false;
        try {
            if (memory != null)
                result = ConstructRaid1SelectTargetPage(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&FreeMemory, memory);
            }
        }
        return (CObject* )result;
    }
    internal static CRuntimeClass* GetRaid1SelectTargetClass()
    {
        return GetObjectRuntimeClass();
    }
    internal static void BindRaid1SelectTargetControls(CWizardRaid1SelTarget* page, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1168, (CWnd* )((nint)page + 136));
    }
    internal static AFX_MSGMAP* Raid1SelectTargetMessageMap(CWizardRaid1SelTarget* page)
    {
        return GetRaid1SelectTargetThisMessageMap();
    }
    internal static int Raid1SelectTargetInit(CWizardRaid1SelTarget* page)
    {
        DialogOnInitDialog((CDialog* )page);
        return 1;
    }
    internal static int Raid1SelectTargetKillActive(CWizardRaid1SelTarget* page)
    {
        return PropertyPageOnKillActive((CPropertyPage* )page);
    }
    /// <summary>
    /// Same list copy as Raid1SelectSourceNext, except that the count at 13608 starts at 1
    /// instead of 0; returns 1059.
    /// </summary>
    internal static int Raid1SelectTargetNext(CWizardRaid1SelTarget* page)
    {
        *(int* )((nint)theRaidWizard + 13608) = 1;
        *(int* )((nint)theRaidWizard + 13604) = *(int* )((nint)theRaidWizard + 13600);
        DiskInfo* target;
        DiskInfo* source;
        int offset;
        int index = 0;
        if ((0 < *(int* )((nint)theRaidWizard + 13600)))
        {
            offset = 0;
            do
            {
                CWizardRaid* entry = (CWizardRaid* )((nint)theRaidWizard + offset);
                source = (DiskInfo* )((nint)entry + 13616);
                target = (DiskInfo* )((nint)entry + 50336);
                *(int* )target = *(int* )source;
                *(int* )((nint)target + 4) = *(int* )((nint)source + 4);
                *(int* )((nint)target + 8) = *(int* )((nint)source + 8);
                CopyDevice((TheDevice_t* )((nint)target + 12), (TheDevice_t* )((nint)source + 12));
                index = index + 1;
                offset = offset + 612;
            }             while ((index < *(int* )((nint)theRaidWizard + 13600)));
        }
        return 1059;
    }
    internal static void Raid1SelectTargetListChanged(CWizardRaid1SelTarget* page, tagNMHDR* pNMHDR, int* pResult)
    {
        PostMessageW(*(int* )((nint)theRaidWizard + 32), 1136, 0, 3);
        *pResult = 0;
    }
    /// <summary>
    /// Same factory shape, with 220 bytes constructed by ConstructRaid1RebuildRatePage.
    /// </summary>
    internal static CObject* CreateRaid1RebuildRatePage()
    {
        CWizardRaid1RebuildRate* memory = (CWizardRaid1RebuildRate* )@new(220);
        CWizardRaid1RebuildRate* result = null;
        bool constructed = false;
        try {
            if (memory != null)
                result = ConstructRaid1RebuildRatePage(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&FreeMemory, memory);
            }
        }
        return (CObject* )result;
    }
    internal static CRuntimeClass* GetRaid1RebuildRateClass()
    {
        return GetObjectRuntimeClass();
    }
    internal static void BindRaid1RebuildRateControls(CWizardRaid1RebuildRate* page, CDataExchange* pDX)
    {
        DDX_Control(pDX, 1189, (CWnd* )((nint)page + 136));
    }
    internal static AFX_MSGMAP* Raid1RebuildRateMessageMap(CWizardRaid1RebuildRate* page)
    {
        return GetRaid1RebuildRateThisMessageMap();
    }
    /// <summary>
    /// Posts the 1136 message, then sets up the slider at offset 136. SliderCtrlSetRange gets 0, 100
    /// and 1, and SliderCtrlSetSelection gets 0 and 100. Two messages then go straight to its handle
    /// at offset 168: 1029 with 1 and 100, and 1044 with 10. Returns PropertyPageOnSetActive's result.
    /// </summary>
    internal static int Raid1RebuildRateSetActive(CWizardRaid1RebuildRate* page)
    {
        PostMessageW(*(int* )((nint)theRaidWizard + 32), 1136, 0, 3);
        CSliderCtrl* slider = (CSliderCtrl* )((nint)page + 136);
        SliderCtrlSetRange(slider, 0, 100, 1);
        SliderCtrlSetSelection(slider, 0, 100);
        SendMessageW(*(int* )((nint)page + 168), 1029, 1, 100);
        SendMessageW(*(int* )((nint)page + 168), 1044, 10, 0);
        return PropertyPageOnSetActive((CPropertyPage* )page);
    }
    internal static int Raid1RebuildRateKillActive(CWizardRaid1RebuildRate* page)
    {
        return PropertyPageOnKillActive((CPropertyPage* )page);
    }
    internal static int Raid1RebuildRateBack(CWizardRaid1RebuildRate* page)
    {
        return 1058;
    }
    internal static int Raid1RebuildRateNext(CWizardRaid1RebuildRate* page)
    {
        // The reply of message 1024 is stored at 7476 only when this handler runs, before page
        // index 8 goes to PropertySheetSetActivePage.
        *(int* )((nint)theRaidWizard + 7476) = SendMessageW(*(int* )((nint)page + 168), 1024, 0, 0);
        PropertySheetSetActivePage((CPropertySheet* )theRaidWizard, 8);
        return PropertyPageOnWizardNext((CPropertyPage* )page);
    }
    /// <summary>
    /// Same factory shape, with 136 bytes constructed by ConstructRaid1CreateNoDupPage.
    /// </summary>
    internal static CObject* CreateRaid1CreateNoDupPage()
    {
        CWizardRaid1CreateNoDup* memory = (CWizardRaid1CreateNoDup* )@new(136);
        CWizardRaid1CreateNoDup* result = null;
        bool constructed = false;
        try {
            if (memory != null)
                result = ConstructRaid1CreateNoDupPage(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&FreeMemory, memory);
            }
        }
        return (CObject* )result;
    }
    internal static CRuntimeClass* GetRaid1CreateNoDupClass()
    {
        return GetObjectRuntimeClass();
    }
    internal static void BindRaid1CreateNoDupControls(CWizardRaid1CreateNoDup* page, CDataExchange* pDX)
    {
    }
    internal static AFX_MSGMAP* Raid1CreateNoDupMessageMap(CWizardRaid1CreateNoDup* page)
    {
        return GetRaid1CreateNoDupThisMessageMap();
    }
    internal static int Raid1CreateNoDupKillActive(CWizardRaid1CreateNoDup* page)
    {
        return PropertyPageOnKillActive((CPropertyPage* )page);
    }
    internal static int Raid1CreateNoDupFinish(CWizardRaid1CreateNoDup* page)
    {
        // Calls CreateRaidArray on the wizard, then returns 1058; Raid1CreateDupFinish does the same.
        CreateRaidArray(theRaidWizard);
        return 1058;
    }
    /// <summary>
    /// Same factory shape, with 136 bytes constructed by ConstructRaid1CreateDupPage.
    /// </summary>
    internal static CObject* CreateRaid1CreateDupPage()
    {
        CWizardRaid1CreateDup* memory = (CWizardRaid1CreateDup* )@new(136);
        CWizardRaid1CreateDup* result = null;
        bool constructed = false;
        try {
            if (memory != null)
                result = ConstructRaid1CreateDupPage(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&FreeMemory, memory);
            }
        }
        return (CObject* )result;
    }
    internal static CRuntimeClass* GetRaid1CreateDupClass()
    {
        return GetObjectRuntimeClass();
    }
    internal static void BindRaid1CreateDupControls(CWizardRaid1CreateDup* page, CDataExchange* pDX)
    {
    }
    internal static AFX_MSGMAP* Raid1CreateDupMessageMap(CWizardRaid1CreateDup* page)
    {
        return GetRaid1CreateDupThisMessageMap();
    }
    internal static int Raid1CreateDupKillActive(CWizardRaid1CreateDup* page)
    {
        return PropertyPageOnKillActive((CPropertyPage* )page);
    }
    internal static int Raid1CreateDupFinish(CWizardRaid1CreateDup* page)
    {
        CreateRaidArray(theRaidWizard);
        return 1058;
    }
    /// <summary>
    /// Same factory shape, with 136 bytes constructed by ConstructRaid1SparePage.
    /// </summary>
    internal static CObject* CreateRaid1SparePage()
    {
        CWizardRaid1Spare* memory = (CWizardRaid1Spare* )@new(136);
        CWizardRaid1Spare* result = null;
        bool constructed = false;
        try {
            if (memory != null)
                result = ConstructRaid1SparePage(memory);
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                ___CxxCallUnwindDelDtor(&FreeMemory, memory);
            }
        }
        return (CObject* )result;
    }
    internal static CRuntimeClass* GetRaid1SpareClass()
    {
        return GetObjectRuntimeClass();
    }
    internal static void BindRaid1SpareControls(CWizardRaid1Spare* page, CDataExchange* pDX)
    {
    }
    internal static AFX_MSGMAP* Raid1SpareMessageMap(CWizardRaid1Spare* page)
    {
        return GetRaid1SpareThisMessageMap();
    }
    /// <summary>
    /// After the 1136 post, sets controls 1190 and 1191 from the flag at 7472. Nonzero gives 1190
    /// the 1; zero gives 1191 the 1.
    /// </summary>
    internal static int Raid1SpareSetActive(CWizardRaid1Spare* page)
    {
        PostMessageW(*(int* )((nint)theRaidWizard + 32), 1136, 0, 3);
        if (*(int* )((nint)theRaidWizard + 7472) != 0) {
            WndCheckDlgButton((CWnd* )page, 1190, 1);
            WndCheckDlgButton((CWnd* )page, 1191, 0);
        }
        else {
            WndCheckDlgButton((CWnd* )page, 1190, 0);
            WndCheckDlgButton((CWnd* )page, 1191, 1);
        }
        return PropertyPageOnSetActive((CPropertyPage* )page);
    }
    internal static int Raid1SpareKillActive(CWizardRaid1Spare* page)
    {
        return PropertyPageOnKillActive((CPropertyPage* )page);
    }
    internal static int Raid1SpareNext(CWizardRaid1Spare* page)
    {
        // Keeps control 1190's state in 7472 for Raid1SpareSetActive and CreateRaidArray, then
        // passes page index 1 to PropertySheetSetActivePage, the same index ControllerSelectionBack
        // uses, and returns PropertyPageOnWizardBack's result rather than PropertyPageOnWizardNext's.
        *(int* )((nint)theRaidWizard + 7472) = (WndIsDlgButtonChecked((CWnd* )page, 1190) != 0) ? 1 : 0;
        PropertySheetSetActivePage((CPropertySheet* )theRaidWizard, 1);
        return PropertyPageOnWizardBack((CPropertyPage* )page);
    }
}
