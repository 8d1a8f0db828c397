/*
 * xUnit tests of CaseLoader and the event name resources, each test instance working in a fresh
 * temporary folder that the constructor creates and Dispose deletes with everything in it. They
 * check that a file no device loader accepts loads as null, that a folder tree without recordings
 * yields no candidates, and that every event type has a display name and captions fill in their
 * format.
 */
using System;
using System.IO;
using Xunit;
using Zentevik.LanmeBex.DataSDK.Impl;
using Zentevik.LanmeBex.DataSDK.Resources;

namespace Zentevik.LanmeBex.DataSDK.Tests.Core
{
	public class CaseLoaderTests : IDisposable
	{
		private readonly string mDir = Path.Combine(Path.GetTempPath(), "core-loader-" + Guid.NewGuid().ToString("N"));

		public CaseLoaderTests()
		{
			Directory.CreateDirectory(mDir);
		}

		public void Dispose()
		{
			Directory.Delete(mDir, true);
		}

		[Theory]
		[InlineData("archive")]
		[InlineData("not an archive")]
		[InlineData("missing")]
		public void CaseThatNoLoaderAcceptsIsNull(string kind)
		{
			// In the "missing" case nothing is written, so LoadIncidentCase gets a path that does
			// not exist and must still return null rather than throw.
			string file = Path.Combine(mDir, "case1.hic");
			if (kind == "archive")
			{
				// A well-formed archive whose only member is a text file, so it is the contents
				// and not the format that no loader accepts.
				file = CaseStoreTests.WriteArchive(mDir, "case1", "notes.txt", "no device data");
			}
			else if (kind == "not an archive")
			{
				File.WriteAllText(file, "no device data");
			}

			Assert.Null(CaseLoader.LoadIncidentCase(file));
		}

		[Fact]
		public void FolderWithoutRecordingsHasNoCandidates()
		{
			Directory.CreateDirectory(Path.Combine(mDir, "sub"));
			File.WriteAllText(Path.Combine(mDir, "sub", "notes.txt"), "no device data");

			Assert.Empty(CaseLoader.FerretForCases(mDir, 2));
		}

		[Fact]
		public void EveryEventTypeHasADisplayName()
		{
			EventNameRM names = new EventNameRM();

			// GetStringNoDefault gives null for an unknown key, so no name of MonitorEventType may
			// lack an entry; GetString instead falls back to the key itself.
			Assert.DoesNotContain(Enum.GetNames(typeof(MonitorEventType)), n => names.GetStringNoDefault(n) == null);
			Assert.Null(new EventCaptionFormatStringRM().GetStringNoDefault("armed"));
			Assert.Equal("no such event", names.GetString("no such event"));
		}

		[Fact]
		public void CaptionsFillInTheirFormat()
		{
			// The shock number 2 is filled into the caption's format.
			Assert.Equal("Shock 2", new ShockEvent(MonitorEventType.Shock, 2).Caption);
			Assert.Equal("Battery low", new MonitorEvent(MonitorEventType.batteryLow).Caption);
		}
	}
}
