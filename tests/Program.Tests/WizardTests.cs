/*
 * Drives the RAID wizard page by page with button presses, list picks and check boxes, then reads
 * the active page, raw fields of the wizard object and the arrays appended to controllerArrays.
 * Button 1 moves forward, 0 moves back and 2 records the array. Most tests begin with
 * ChooseSetType.
 */
using Xunit;
using static Module1;
using static Support;

public unsafe class WizardTests
{
	private static CPropertySheet* Wizard => (CPropertySheet*)theRaidWizard;

	private static int Active => SheetOf(Wizard).Active;

	private static CWnd* Page(int index) => (CWnd*)SheetOf(Wizard).Pages[index];

	/// <summary>
	/// Controls are looked up by dialog id inside the page's window, whose handle sits at offset 32
	/// of the page object.
	/// </summary>
	private static int Control(int page, int id) => GetDlgItem(*(int*)((nint)Page(page) + 32), id);

	private static int Field(int offset) => *(int*)((nint)theRaidWizard + offset);

	private static void Press(int button) => PressWizardButton(Wizard, button);

	/// <summary>
	/// Welcome, controller 0, the create action and the set type, ending on page 3 pressed Next.
	/// </summary>
	private static void ChooseSetType(int setType)
	{
		Start();
		Press(1);
		SelectRow(Control(1, 1149), 0);
		Press(1);
		WndCheckDlgButton(Page(2), 1151, 1);
		Press(1);
		// The selected index becomes the set type, which the wizard stores at field 7452.
		WindowAt(Control(3, 1157)).Selected = setType;
		Press(1);
	}

	/// <summary>
	/// Selects a row, or none when the row is -1, and clicks the page button that acts on it.
	/// </summary>
	private static void Pick(int page, int list, int button, int row)
	{
		SelectRow(Control(page, list), row);
		ClickButton(*(int*)((nint)Page(page) + 32), button);
	}

	[Fact]
	public void Raid0FromControllerChoiceToTheRecordedArray()
	{
		ChooseSetType(0);
		Press(1);
		Assert.Equal(5, Active);
		Assert.Equal(new[] { "SATA-120GS0A1", "SATA-120GS0A2", "SATA-250GS1B1", "SATA-250GS1B2" }, WindowAt(Control(5, 1201)).Rows);
		Pick(5, 1201, 1376, 2);
		Pick(5, 1201, 1376, 0);
		// The target list keeps the order of the picks, so the second row comes first.
		Assert.Equal(new[] { "SATA-250GS1B1", "SATA-120GS0A1" }, WindowAt(Control(5, 1202)).Rows);
		Press(1);
		Assert.Equal(6, Active);
		Press(2);
		// The disk string follows that same order.
		Assert.Equal(new ControllerArray(0, 0, "0:1:0 0:0:0", 0, 0, 0), controllerArrays[^1]);
		Assert.Equal(4, Active);
	}

	[Fact]
	public void Raid1WithoutDuplicationTakesTheRateAndThePickedDisks()
	{
		ChooseSetType(1);
		Assert.Equal(7, Active);
		Assert.Equal(1, (int)WndIsDlgButtonChecked(Page(7), 1167));
		Press(1);
		Assert.Equal(11, Active);
		// The slider position 60 is carried into the recorded array's fourth value.
		SetSliderPosition((CSliderCtrl*)((nint)Page(11) + 136), 60);
		Press(1);
		Assert.Equal(8, Active);
		Pick(8, 1174, 1175, 3);
		Pick(8, 1174, 1175, 0);
		// Button 1176 sends row 1 of the target list back, so the array holds two disks.
		Pick(8, 1177, 1176, 1);
		Pick(8, 1174, 1175, 1);
		Press(1);
		Assert.Equal(12, Active);
		Press(2);
		Assert.Equal(new ControllerArray(0, 1, "0:1:1 0:1:0", 60, 0, 0), controllerArrays[^1]);
	}

	[Fact]
	public void Raid1WithDuplicationFromSourceAndTarget()
	{
		ChooseSetType(1);
		// Checking 1166 sends Next to page 13 instead of page 11.
		WndCheckDlgButton(Page(7), 1166, 1);
		Press(1);
		Assert.Equal(13, Active);
		PropertySheetSetActivePage(Wizard, 9);
		Pick(9, 1167, SourceRemoveButton, 2);
		Assert.Equal(new[] { "SATA-120GS0A1", "SATA-120GS0A2", "SATA-250GS1B2" }, WindowAt(Control(9, 1167)).Rows);
		Press(1);
		Assert.Equal(13, Active);
		PropertySheetSetActivePage(Wizard, 10);
		Press(1);
		Assert.Equal(8, Active);
		// The disk removed from the source list on page 9 is what appears in the target list on
		// page 8.
		Assert.Equal(new[] { "SATA-250GS1B1" }, WindowAt(Control(8, 1177)).Rows);
		Pick(8, 1174, 1175, 1);
		Press(1);
		Press(2);
		Assert.Equal(new ControllerArray(0, 1, "0:1:0 0:0:1", 0, 1, 0), controllerArrays[^1]);
	}

	[Fact]
	public void SpareChoiceIsKeptForTheArrayAndThePage()
	{
		ChooseSetType(1);
		PropertySheetSetActivePage(Wizard, 14);
		Assert.Equal(1, (int)WndIsDlgButtonChecked(Page(14), 1191));
		WndCheckDlgButton(Page(14), 1191, 0);
		WndCheckDlgButton(Page(14), 1190, 1);
		Press(1);
		// Next from page 14 lands on page 1. Field 7472 keeps the chosen radio, which is checked
		// again when the page is shown.
		Assert.Equal(1, Active);
		Assert.Equal(1, Field(7472));
		PropertySheetSetActivePage(Wizard, 14);
		Assert.Equal(1, (int)WndIsDlgButtonChecked(Page(14), 1190));
		Assert.Equal(0, (int)WndIsDlgButtonChecked(Page(14), 1191));
	}

	[Fact]
	public void SetTypeBranchesOfCreateRaidSetAndStripeSize()
	{
		int[] expectedPages = { 4, 7, 4, 4 };
		int[] setTypes = { 0, 1, 2, -1 };
		for (int index = 0; index < setTypes.Length; index++)
		{
			ChooseSetType(setTypes[index]);
			// Set types 0, 2 and -1 lead to page 4, and type 1 leads to page 7.
			Assert.Equal(expectedPages[index], Active);
			Assert.Equal(setTypes[index], Field(7452));
		}
		// From page 4, Next reaches page 5 for each of the types 0, 2 and 5.
		foreach (int setType in new[] { 0, 2, 5 })
		{
			PropertySheetSetActivePage(Wizard, 4);
			*(int*)((nint)theRaidWizard + 7452) = setType;
			Press(1);
			Assert.Equal(5, Active);
		}
		Press(0);
		Assert.Equal(4, Active);
		Press(0);
		Assert.Equal(3, Active);
	}

	[Fact]
	public void ActionRadiosFollowTheSavedAction()
	{
		Start();
		foreach (int action in new[] { 1150, 1151, 0 })
		{
			*(int*)((nint)theRaidWizard + 7448) = action;
			PropertySheetSetActivePage(Wizard, 2);
			Assert.Equal((action == 1150) ? 1 : 0, (int)WndIsDlgButtonChecked(Page(2), 1150));
			Assert.Equal((action == 1150) ? 0 : 1, (int)WndIsDlgButtonChecked(Page(2), 1151));
		}
		// With neither radio checked, Next stores 1150 and moves to page 3.
		WndCheckDlgButton(Page(2), 1151, 0);
		Press(1);
		Assert.Equal(1150, Field(7448));
		Assert.Equal(3, Active);
	}

	[Fact]
	public void ListCopiesWithNoRecordsAndWithSeveral()
	{
		ChooseSetType(0);
		Press(1);
		Pick(5, 1201, 1376, 0);
		Press(0);
		Assert.Equal(4, Active);
		// Going back sets both counts to 4 and the third to 0. Each 612-byte record at 13616 then
		// matches its copy at 50336.
		Assert.Equal(new[] { 4, 4, 0 }, new[] { Field(13600), Field(13604), Field(13608) });
		Assert.Equal(Field(13616 + 3 * 612 + 8), Field(50336 + 3 * 612 + 8));
		*(int*)((nint)theRaidWizard + 13600) = 0;
		Press(1);
		Press(0);
		Assert.Equal(new[] { 0, 0, 0 }, new[] { Field(13600), Field(13604), Field(13608) });
		Press(1);
		Press(1);
		Assert.Equal(0, Field(7464));
		int arrays = controllerArrays.Count;
		Press(2);
		Assert.Equal(arrays, controllerArrays.Count);
	}

	[Fact]
	public void RemovingAMiddleAndALastRecord()
	{
		ChooseSetType(1);
		PropertySheetSetActivePage(Wizard, 9);
		// Removing row 1 and then row 2 drops the second and fourth of four disks. Both counts
		// fall to 2, and the records at 87056 close up.
		Pick(9, 1167, SourceRemoveButton, 1);
		Pick(9, 1167, SourceRemoveButton, 2);
		Assert.Equal(new[] { "SATA-120GS0A1", "SATA-250GS1B1" }, WindowAt(Control(9, 1167)).Rows);
		Assert.Equal(new[] { 2, 2 }, new[] { Field(13604), Field(13608) });
		Assert.Equal(new[] { 0, 1, 1, 1 }, new[] { Field(87056 + 4), Field(87056 + 8), Field(87056 + 612 + 4), Field(87056 + 612 + 8) });
		// With no row selected, the remove changes nothing.
		Pick(9, 1167, SourceRemoveButton, -1);
		Assert.Equal(new[] { "SATA-120GS0A1", "SATA-250GS1B1" }, WindowAt(Control(9, 1167)).Rows);
		Assert.Equal(new[] { 2, 2 }, new[] { Field(13604), Field(13608) });
	}

	[Fact]
	public void ListChangesEnableAndDisableTheirButtons()
	{
		ChooseSetType(0);
		Press(1);
		PropertySheetSetActivePage(Wizard, 8);
		int[,] lists = { { 5, 1201, 1376 }, { 5, 1202, 1377 }, { 8, 1174, 1175 }, { 8, 1177, 1176 } };
		// Each list's button stays disabled until a row is selected, and it is disabled again once
		// the selection is cleared.
		for (int index = 0; index < 4; index++)
		{
			Assert.False(WindowAt(Control(lists[index, 0], lists[index, 2])).Enabled);
			SelectRow(Control(lists[index, 0], lists[index, 1]), 0);
			Assert.True(WindowAt(Control(lists[index, 0], lists[index, 2])).Enabled);
			SelectRow(Control(lists[index, 0], lists[index, 1]), -1);
			Assert.False(WindowAt(Control(lists[index, 0], lists[index, 2])).Enabled);
		}
	}
}
