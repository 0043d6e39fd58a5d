// Stand-in for the RAID controller and its disks. It builds the computer's chips from a text file, one disk a
// line ("controller,channel,device,model,serial,flags", '#' starting a comment), laid out where the program
// reads them (see GetChipDevice), and records the arrays the program creates on it, printing each one.
using System;
using System.Collections.Generic;
using System.IO;

internal unsafe partial class Module1
{
	internal const int ControllerChannels = 4, ControllerDevices = 15;

	internal sealed record ControllerArray(int Controller, int SetType, string Members, int RebuildRate, int Duplicate, int Spare);

	internal static CTheComputer* controllerComputer;

	internal static readonly List<ControllerArray> controllerArrays = new List<ControllerArray>();

	/// <summary>
	/// The computer holds its chip count at +0 and chip pointers from +8; a chip its name (a CString) at +0 and
	/// its channel count at +4.
	/// </summary>
	internal static CTheComputer* LoadControllerComputer(string path)
	{
		CTheComputer* computer = (CTheComputer*)@new(8U + 8U * 16U);
		List<string> names = new List<string>();
		foreach (string line in File.ReadAllLines(path))
		{
			string[] fields = line.Split(',');
			if (line.Length == 0 || line[0] == '#' || fields.Length != 6)
			{
				continue;
			}
			int channel = int.Parse(fields[1]);
			int device = int.Parse(fields[2]);
			if (channel < 0 || channel >= ControllerChannels || device < 0 || device >= ControllerDevices || (names.IndexOf(fields[0]) < 0 && names.Count == 16))
			{
				continue;
			}
			if (names.IndexOf(fields[0]) < 0)
			{
				TheChip_t* newChip = (TheChip_t*)@new(184U + ControllerChannels * 9036U);
				*(int*)newChip = NewString(fields[0]);
				*(TheChip_t**)((nint)computer + 8 + names.Count * 8) = newChip;
				names.Add(fields[0]);
			}
			TheChip_t* chip = *(TheChip_t**)((nint)computer + 8 + names.IndexOf(fields[0]) * 8);
			*(int*)((nint)chip + 4) = Math.Max(*(int*)((nint)chip + 4), channel + 1);
			TheDevice_t* theDev = GetChipDevice(chip, channel, device);
			*(int*)((nint)theDev + 532) = NewString(fields[3]);
			*(int*)((nint)theDev + 536) = NewString(fields[4]);
			*(int*)((nint)chip + channel * 9036 + device * 600 + 704) = int.Parse(fields[5]);
		}
		*(int*)computer = names.Count;
		return controllerComputer = computer;
	}

	/// <summary>
	/// Creates an array from 612-byte member records (controller +0, channel +4, device +8); an unknown
	/// controller or an array without members is refused.
	/// </summary>
	internal static int ControllerCreateArray(int controller, int setType, DiskInfo* members, int memberCount, int rebuildRate, int duplicate, int spare)
	{
		if (controller < 0 || controller >= *(int*)controllerComputer || memberCount <= 0)
		{
			return 0;
		}
		List<string> memberNames = new List<string>();
		for (int index = 0; index < memberCount; index++)
		{
			DiskInfo* member = (DiskInfo*)((nint)members + index * 612);
			memberNames.Add($"{*(int*)member}:{*(int*)((nint)member + 4)}:{*(int*)((nint)member + 8)}");
		}
		ControllerArray array = new ControllerArray(controller, setType, string.Join(" ", memberNames), rebuildRate, duplicate, spare);
		controllerArrays.Add(array);
		Console.WriteLine(array);
		return 1;
	}
}
