/*
 * Each test checks the main dialog and its native objects by reading fields at fixed offsets: the
 * run loop and teardown, the device tree, the manager sheet's pages, the configuration, about and
 * help dialogs, chip icons and message pretranslation. Every test calls Start first except the
 * chip icon test, which builds its own zeroed buffer.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;
using static Module1;
using static Support;

public unsafe class ManagerTests
{
	private static int MainDialog => *(int*)((nint)theDialog + 32);

	private static CPropertySheet* ManagerSheet => *(CPropertySheet**)((nint)theDialog + 3880);

	private static CWnd* Page(int index) => (CWnd*)SheetOf(ManagerSheet).Pages[index];

	/// <summary>
	/// A control held at the given offset of a page keeps its window handle 32 bytes in, where the
	/// dialog and the pages keep theirs.
	/// </summary>
	private static Window PageControl(int page, int offset) => WindowAt(*(int*)((nint)Page(page) + offset + 32));

	[Fact]
	public void StartsRunsItsLoopAndTearsDownOnExit()
	{
		CWinRaidApp* app = Start();
		// The library handle and its reference count are read before the run so that the release
		// on exit can be measured.
		int library = *(int*)((nint)app + 192);
		int references = HandleObject<Module>(library).References;
		(int, int) trayIcon = (*(int*)((nint)theFrame + 32), 1);
		Assert.Contains(trayIcon, trayIcons);
		Assert.Equal(0, RunRaidApplication(app));
		Assert.Equal(2, WindowAt(*(int*)((nint)theRaidWizard + 32)).WizardButtons);
		Assert.Equal(0, MainDialog);
		Assert.DoesNotContain(trayIcon, trayIcons);
		// If the release drops the last reference, the handle no longer resolves, and the fallback
		// of 0 only matches when the count before was 1.
		Assert.Equal(references - 1, HandleObject<Module>(library)?.References ?? 0);
	}

	[Fact]
	public void DeviceTreeShowsEachDiskOfTheControllerFile()
	{
		Start();
		// Tree items are held as handles, so each one is resolved through the handle table to read
		// its text, parent and image.
		TreeItem[] items = WindowAt(*(int*)((nint)theDialog + 3792 + 32)).TreeItems.Select(handle => (TreeItem)handles[handle]).ToArray();
		Assert.Equal(Environment.MachineName, items[0].Text);
		// Lines starting with # are skipped. Column 0 is the parent's text, and columns 3 and 4
		// joined give the disk's own text. Column 5 picks image 4 when it is 64 and 3 otherwise.
		string[][] disks = File.ReadAllLines(ControllerFile).Where(line => !line.StartsWith('#')).Select(line => line.Split(',')).ToArray();
		// The tree holds the machine root, two further items and one item per disk.
		Assert.Equal(1 + 2 + disks.Length, items.Length);
		foreach (string[] disk in disks)
		{
			TreeItem item = items.Single(candidate => candidate.Text == disk[3] + disk[4]);
			Assert.Equal(disk[0], ((TreeItem)handles[item.Parent]).Text);
			Assert.Equal((disk[5] == "64") ? 4 : 3, item.Image);
		}
	}

	[Fact]
	public void ManagerPagesApplyTheirOptionsAndCleanUpOnLeaving()
	{
		Start();
		Assert.Equal(13, SheetOf(ManagerSheet).Pages.Count);
		PropertySheetSetActivePage(ManagerSheet, 3);
		Window events = PageControl(3, 136);
		Assert.Equal(1386, events.Id);
		events.Rows.Add("event");
		events.Columns = 2;
		// Leaving a page empties its list and resets its columns: one for the events list, none
		// for the page 8 list.
		PropertySheetSetActivePage(ManagerSheet, 7);
		Assert.Empty(events.Rows);
		Assert.Equal(1, events.Columns);
		PageControl(7, 136).Rows.Add("attribute");
		PropertySheetSetActivePage(ManagerSheet, 8);
		Assert.Empty(PageControl(7, 136).Rows);
		PageControl(8, 136).Rows.Add("identify");
		PageControl(8, 136).Columns = 3;
		PropertySheetSetActivePage(ManagerSheet, 10);
		Assert.Empty(PageControl(8, 136).Rows);
		Assert.Equal(0, PageControl(8, 136).Columns);
		PageControl(10, 220).Enabled = false;
		// Notification code -16 from the control at offset 168 re-enables the control at offset
		// 220.
		NotifyParent(*(int*)((nint)Page(10) + 168), -16);
		Assert.True(PageControl(10, 220).Enabled);
		PropertySheetSetActivePage(ManagerSheet, 11);
		Window smartOption = WindowAt(GetDlgItem(*(int*)((nint)Page(11) + 32), 1381));
		smartOption.Enabled = false;
		ClickButton(*(int*)((nint)Page(11) + 32), 1380);
		Assert.True(smartOption.Enabled);
		// Page 12 runs timer 1 only while it is active, and moving to page 0 kills the timer.
		PropertySheetSetActivePage(ManagerSheet, 12);
		Window members = WindowAt(*(int*)((nint)Page(12) + 32));
		Assert.Equal(new[] { 1U }, members.Timers);
		PropertySheetSetActivePage(ManagerSheet, 0);
		Assert.Empty(members.Timers);
	}

	[Fact]
	public void ArraySmartOptionIsTakenOnlyWhenChecked()
	{
		Start();
		PropertySheetSetActivePage(ManagerSheet, 11);
		*(int*)((nint)Page(11) + 136) = 5;
		PropertySheetSetActivePage(ManagerSheet, 12);
		Assert.Equal(5, *(int*)((nint)Page(11) + 136));
		PropertySheetSetActivePage(ManagerSheet, 11);
		WndCheckDlgButton(Page(11), 1381, 1);
		PropertySheetSetActivePage(ManagerSheet, 12);
		Assert.Equal(-1, *(int*)((nint)Page(11) + 136));
	}

	[Fact]
	public void SendConfigurationSavesThreeTextsAndRefusesOnePastNinetyNine()
	{
		Start();
		// Message 273 is WM_COMMAND.
		SendMessageW(MainDialog, 273U, SendConfigurationCommand, 0);
		int configuration = GetDlgItem(MainDialog, SendConfigurationTemplateId);
		// The dialog object is kept now because the handle stops resolving once the dialog closes.
		nint dialog = WindowAt(configuration).Object;
		WindowAt(GetDlgItem(configuration, 1351)).Text = "name";
		WindowAt(GetDlgItem(configuration, 1354)).Text = "mail";
		// At 100 characters the OK click is refused and the dialog stays open, while 99 characters
		// are accepted.
		WindowAt(GetDlgItem(configuration, 1352)).Text = new string('x', 100);
		ClickButton(configuration, 1);
		Assert.NotNull(WindowAt(configuration));
		WindowAt(GetDlgItem(configuration, 1352)).Text = new string('x', 99);
		ClickButton(configuration, 1);
		Assert.Null(WindowAt(configuration));
		Assert.Equal(new[] { "name", "mail", new string('x', 99) }, new[] { StringOf((void*)(dialog + 116)), StringOf((void*)(dialog + 120)), StringOf((void*)(dialog + 124)) });
	}

	[Fact]
	public void AboutShowsTheHandOnlyOverItsLinkAndHelpOpens()
	{
		Start();
		SendMessageW(MainDialog, 273U, 57664U, 0);
		int about = GetDlgItem(MainDialog, 100);
		// The cursor is reset first, so an unchanged cursor over item 1425 shows that nothing set
		// it. Message 32 is WM_SETCURSOR, and 32649 is the system hand cursor.
		SetCursor(0);
		Assert.Equal(0, SendMessageW(about, 32U, (uint)GetDlgItem(about, 1425), 1));
		Assert.Equal(0, currentCursor);
		Assert.Equal(1, SendMessageW(about, 32U, (uint)GetDlgItem(about, 1426), 1));
		Assert.Equal(LoadCursorW(0, 32649), currentCursor);
		SendMessageW(MainDialog, 273U, 57670U, 0);
		Assert.Equal(HelpBoxTemplateId, *(int*)(WindowAt(GetDlgItem(MainDialog, HelpBoxTemplateId)).Object + 64));
	}

	[Fact]
	public void ChipIconFollowsFlagsTypeAndState()
	{
		byte* chip = (byte*)NativeMemory.AllocZeroed(20000U);
		// The record sits at index 2 with a 600-byte stride, which matches the 2U passed below.
		byte* device = chip + 9036 + 2 * 600;
		// Each row holds the flags word, the byte at 193, the byte at 780 and the expected icon.
		// For example, 64, 0, 0 gives 4. A set byte at 780 gives 12, except with flags 65 and byte
		// 193 at 0, which give 4.
		int[,] cases = { { 0, 0, 0, 3 }, { 64, 0, 0, 4 }, { 0, 0, 1, 12 }, { 64, 0, 1, 12 }, { 1, 1, 0, 7 }, { 65, 1, 0, 8 }, { 1, 0x25, 0, 5 }, { 65, 5, 0, 6 }, { 1, 0, 0, 3 }, { 1, 0, 1, 12 }, { 65, 0, 1, 4 } };
		for (int index = 0; index < cases.GetLength(0); index++)
		{
			*(int*)(device + 704) = cases[index, 0];
			device[193] = (byte)cases[index, 1];
			device[780] = (byte)cases[index, 2];
			uint icon;
			Assert.Equal(1, GetChipIconIndex(null, (TheChip_t*)chip, 1U, 2U, &icon));
			Assert.Equal((uint)cases[index, 3], icon);
		}
	}

	[Fact]
	public void PreTranslateTakesOnlyTheMainDialogsMessages()
	{
		CWinRaidApp* app = Start();
		// Seven ints lay out a 32-bit MSG: window, message, wParam, lParam, time and point.
		int* message = stackalloc int[7];
		message[0] = MainDialog;
		message[1] = 273;
		message[2] = 57664;
		Assert.Equal(1, PreTranslateRaidMessage(app, (tagMSG*)message));
		Assert.NotEqual(0, WindowAt(GetDlgItem(MainDialog, 100)).Object);
		Window wizard = WindowAt(*(int*)((nint)theRaidWizard + 32));
		message[0] = *(int*)((nint)theRaidWizard + 32);
		message[1] = 1136;
		message[3] = 3;
		// A message for the wizard window is not taken, and the wizard's buttons are not set to 3.
		Assert.Equal(0, PreTranslateRaidMessage(app, (tagMSG*)message));
		Assert.NotEqual(3, wizard.WizardButtons);
	}
}
