/*
 * xUnit tests of the HIC archive reader and writer, of AncillaryFile serialization and of how a
 * case picks its start time. WriteArchive builds archives from name and content pairs and is also
 * used by the CaseLoader tests. Each test instance gets its own temporary folder, created in the
 * constructor and deleted with its contents in Dispose.
 */
using System;
using System.IO;
using System.Text;
using Xunit;
using Zentevik.LanmeBex.DataSDK.Hic;
using Zentevik.LanmeBex.DataSDK.Impl;

namespace Zentevik.LanmeBex.DataSDK.Tests.Core
{
	public class CaseStoreTests : IDisposable
	{
		private readonly string mDir = Path.Combine(Path.GetTempPath(), "core-store-" + Guid.NewGuid().ToString("N"));

		public CaseStoreTests()
		{
			Directory.CreateDirectory(mDir);
		}

		public void Dispose()
		{
			Directory.Delete(mDir, true);
		}

		/// <summary>
		/// Writes an archive of the given members (name, content) into the store folder.
		/// </summary>
		internal static string WriteArchive(string dir, string name, params string[] members)
		{
			// The archive goes into the folder LocalFileDataStore reports as its Path, named with
			// the store's file extension.
			string archive = Path.Combine(new LocalFileDataStore(dir).Path, name + LocalFileDataStore.FILE_EXT);
			HicMemberFilenameMap map = HicUtility.GetMemberFilenameMap();
			// Members come as name, content pairs, so i steps by two and an odd count indexes past
			// the end.
			for (int i = 0; i < members.Length; i += 2)
			{
				// Each member is first written as a real file in dir, then mapped to its name
				// inside the archive.
				string file = Path.Combine(dir, members[i]);
				File.WriteAllText(file, members[i + 1]);
				map.Add(file, members[i]);
			}
			using (IHicWriter writer = HicUtility.GetWriter(archive))
			{
				writer.Create(map);
			}
			return archive;
		}

		private static string Read(IHicReader reader, string member)
		{
			using (StreamReader r = new StreamReader(reader.GetStream(reader.IndexOf(member))))
			{
				return r.ReadToEnd();
			}
		}

		[Fact]
		public void ArchiveKeepsEachMemberUnderItsName()
		{
			string archive = WriteArchive(mDir, "case1", "case1.d23", "events", "case1.D06", "ecg samples");
			// A second archive built member by member with Add instead of Create, to check
			// GetFileSize on a stream-written member.
			using (IHicWriter writer = HicUtility.GetWriter(Path.Combine(mDir, "case2.hic")))
			{
				writer.Add(HicUtility.GetMemberFilenameMap());
				using (Stream s = writer.Add("added.bin"))
				{
					s.Write(new byte[] { 1, 2, 3 }, 0, 3);
				}
			}

			IHicReader reader = HicUtility.GetReader(archive);
			// Names come back in the order and letter case they were written.
			Assert.Equal(new[] { "case1.d23", "case1.D06" }, reader.MemberNames);
			// IndexOf finds a member whatever the case of its name.
			Assert.Equal("events", Read(reader, "CASE1.d23"));
			// The extension match also ignores case, and a missing extension gives null rather
			// than an empty list.
			Assert.Equal(new[] { "case1.D06" }, reader.GetMembersOfExtension(".d06"));
			Assert.Null(reader.GetMembersOfExtension(".s01"));
			Assert.Null(reader.GetStream(reader.IndexOf("case1.s01")));
			byte[] buf = null;
			// Member 1 holds "ecg samples"; reading 7 bytes from offset 4 starts after "ecg " and
			// returns "samples".
			Assert.Equal(7, reader.GetData(1, 4, 7, ref buf));
			Assert.Equal("samples", Encoding.ASCII.GetString(buf, 0, 7));

			IHicReader added = HicUtility.GetReader(Path.Combine(mDir, "case2.hic"));
			Assert.Equal(3, added.GetFileSize("added.bin"));
			// A name that is not in this archive gives -1.
			Assert.Equal(-1, added.GetFileSize("case1.d23"));
		}

		[Fact]
		public void WritingAnArchiveThatExistsThrowsAndKeepsTheOldOne()
		{
			string archive = WriteArchive(mDir, "case1", "case1.d23", "events");

			// GetWriter refuses an existing path, and the archive already there still reads back
			// unchanged.
			Assert.Throws<AlreadyExistException>(() => HicUtility.GetWriter(archive));
			Assert.Equal("events", Read(HicUtility.GetReader(archive), "case1.d23"));
		}

		[Theory]
		[InlineData(null, false)]
		[InlineData(true, true)]
		[InlineData(false, true)]
		public void AncillaryFileReadsBackWhatItWrote(bool? pediatric, bool with_start_time)
		{
			// The 250 ms part of the start time must survive serialization too.
			DateTime start = new DateTime(2011, 3, 7, 14, 5, 9, 250);
			AncillaryFile written = new AncillaryFile();
			written.WithPediatricPads = pediatric;
			if (with_start_time)
			{
				written.SetRealStartTime(start, TimestampType.LoadtimeOverride);
			}
			MemoryStream ms = new MemoryStream();
			written.Serialize(ms);
			ms.Position = 0;

			AncillaryFile read = new AncillaryFile(ms);

			Assert.Equal(pediatric, read.WithPediatricPads);
			Assert.Equal(with_start_time ? start : (DateTime?)null, read.RealStartTime);
			// With no start time set, the type read back is DeviceInternal.
			Assert.Equal(with_start_time ? TimestampType.LoadtimeOverride : TimestampType.DeviceInternal, read.RealStartTimeType);
		}

		[Theory]
		[InlineData(true, true, TimestampType.LoadtimeOverride)]
		[InlineData(true, false, TimestampType.DeviceInternal)]
		[InlineData(false, true, TimestampType.LoadtimeOverride)]
		[InlineData(false, false, TimestampType.PowerUpSet)]
		public void StoredStartTimeOverridesTheDevicesOne(bool device_time, bool stored_time, TimestampType expected)
		{
			DateTime device = new DateTime(2020, 1, 1, 8, 0, 0);
			DateTime stored = new DateTime(2020, 1, 2, 9, 30, 0);
			string archive = Path.Combine(mDir, "case1.hic");
			using (IHicWriter writer = HicUtility.GetWriter(archive))
			{
				writer.Create(HicUtility.GetMemberFilenameMap());
				if (stored_time)
				{
					CaseLoader.SetIncidentCaseStartTime(writer, stored, TimestampType.LoadtimeOverride);
				}
			}

			// InvalidTime stands for a device file that gave no start time.
			DeviceCase c = new DeviceCase(archive, device_time ? device : IncidentCase.InvalidTime);

			// The case id is the archive's file name without its extension.
			Assert.Equal("case1", c.IncidentCaseId);
			Assert.Equal(expected, c.StartTimeType);
			// A stored time wins over the device's; with neither, StartTime stays InvalidTime and
			// the type is PowerUpSet.
			Assert.Equal(stored_time ? stored : device_time ? device : IncidentCase.InvalidTime, c.StartTime);
		}

		/// <summary>
		/// A case whose device files gave start_time, as the device cases set it before the base
		/// reads the archive's own information.
		/// </summary>
		private class DeviceCase : IncidentCaseHicBased
		{
			/// <summary>
			/// The device time and its type must be set before LoadCaseInformation, which may
			/// replace them with a start time stored in the archive.
			/// </summary>
			public DeviceCase(string archive, DateTime start_time) : base(archive)
			{
				mEpoch = start_time;
				mEpochType = TimestampType.DeviceInternal;
				LoadCaseInformation();
			}

			private DeviceCase(DeviceCase another) : base(another)
			{
			}

			/// <summary>
			/// Cloning goes through the private copy constructor so the clone keeps the DeviceCase
			/// type.
			/// </summary>
			public override IncidentCase IntelligentClone()
			{
				return new DeviceCase(this);
			}
		}
	}
}
