/*
 * xUnit tests that drive Capture through its settings file, its Tick method and its capture event.
 * Each test gets its own temporary directory as the current directory, because usersettings.xml is
 * read and written there; Dispose closes the camera, restores the old directory and deletes the
 * temporary one. StartCamera serves fixed bytes from loopback and records each request path.
 * NewCapture records each event message and sets a signal, and TickAndWait waits on that signal
 * after calling Tick.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using Xunit;

// The settings file lives in the current directory, which is process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WebCamTimeLapse.Tests
{
	public class CaptureTests : IDisposable
	{
		/// <summary>
		/// Saved at construction so Dispose can put back the process-wide current directory.
		/// </summary>
		readonly string oldDirectory = Environment.CurrentDirectory;
		readonly string directory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		readonly byte[] image = { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3, 0xFF, 0xD9 };
		/// <summary>
		/// Filled from the listener thread, so every access is locked.
		/// </summary>
		readonly List<string> requests = new List<string>();
		readonly List<string> messages = new List<string>();
		/// <summary>
		/// Set by the event handler; tests wait on it or Reset it between steps.
		/// </summary>
		readonly ManualResetEventSlim captured = new ManualResetEventSlim();
		HttpListener listener;

		public CaptureTests()
		{
			Directory.CreateDirectory(directory);
			Environment.CurrentDirectory = directory;
		}

		public void Dispose()
		{
			if (listener != null) listener.Close();
			Environment.CurrentDirectory = oldDirectory;
			Directory.Delete(directory, true);
		}

		/// <summary>
		/// Binding port 0 lets the OS choose a free port, which is released at once for the caller
		/// to use or to leave unanswered.
		/// </summary>
		static int FreePort()
		{
			TcpListener tcp = new TcpListener(IPAddress.Loopback, 0);
			tcp.Start();
			int port = ((IPEndPoint)tcp.LocalEndpoint).Port;
			tcp.Stop();
			return port;
		}

		/// <summary>
		/// A loopback camera that answers every request with the same JPEG bytes.
		/// </summary>
		string StartCamera()
		{
			string prefix = "http://127.0.0.1:" + FreePort() + "/";
			listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			// A background thread does not keep the test process alive; Close in Dispose makes
			// GetContext throw, and the empty catch ends the loop.
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						HttpListenerContext context = listener.GetContext();
						lock (requests) requests.Add(context.Request.RawUrl);
						context.Response.OutputStream.Write(image, 0, image.Length);
						context.Response.Close();
					}
				}
				catch (Exception) { }
			}) { IsBackground = true }.Start();
			return prefix + "cam.jpg";
		}

		Capture NewCapture()
		{
			Capture capture = new Capture();
			capture.ImageCaptureEvent += message =>
			{
				lock (messages) messages.Add(message);
				captured.Set();
			};
			return capture;
		}

		void TickAndWait(Capture capture)
		{
			capture.Tick();
			// Wait returns false after the ten-second timeout, which fails the test.
			Assert.True(captured.Wait(10000), "no capture event");
		}

		/// <summary>
		/// Values are inserted unescaped, so a test can write a damaged interval or date; each
		/// cam's localdirectory equals its name.
		/// </summary>
		static string CamXml(string name, string interval, string lastCapture)
		{
			return "<cam><name>" + name + "</name><interval>" + interval + "</interval><localdirectory>" + name +
				"</localdirectory><lastcapture>" + lastCapture + "</lastcapture><url>http://127.0.0.1/a.jpg</url></cam>";
		}

		[Fact]
		public void Start_ListsSavedCams_AndSkipsOnlyDamagedIntervals()
		{
			string lastCapture = new DateTime(2020, 1, 1).ToString(CultureInfo.InvariantCulture);
			// Side has a truncated date and Roof has a non-numeric interval, and the test expects
			// only Roof to be dropped.
			File.WriteAllText("usersettings.xml", "<cams>" + CamXml("Front", "5", lastCapture) + CamXml("Back", "10", lastCapture) +
				CamXml("Side", "5", "2020-01-0") + CamXml("Roof", "5 min", lastCapture) + "</cams>");

			Assert.Equal(new[] { "Front", "Back", "Side" }, new Capture().GetCamNames());
		}

		[Fact]
		public void Add_SavesCam()
		{
			// The XML special characters in the name and URL must come back unchanged after saving
			// and reloading.
			new Capture().Add("Door & <Gate>", "http://127.0.0.1/cam.jpg?a=1&b=2", 5, "door");

			Assert.Equal(new[] { "Door & <Gate>" }, new Capture().GetCamNames());
		}

		[Fact]
		public void RemoveAt_SavesShorterList_AndThrowsWithNothingSelected()
		{
			Capture capture = new Capture();
			capture.Add("Front", "http://127.0.0.1/a.jpg", 5, "a");
			capture.Add("Back", "http://127.0.0.1/b.jpg", 5, "b");

			capture.RemoveAt(0);

			Assert.Equal(new[] { "Back" }, new Capture().GetCamNames());
			// An index of -1 is what a list with nothing selected reports.
			Assert.Throws<ArgumentOutOfRangeException>(() => capture.RemoveAt(-1));
		}

		[Fact]
		public void Tick_DownloadsDueCamIntoNewFolder()
		{
			string url = StartCamera();
			// Neither folder exists yet, so the test expects the capture to create both.
			string folder = Path.Combine(directory, "new", "cam");
			Capture capture = NewCapture();
			capture.Add("Door", url, 5, folder);

			TickAndWait(capture);

			string file = Assert.Single(Directory.GetFiles(folder));
			Assert.Matches(@"^\d+\.jpg$", Path.GetFileName(file));
			Assert.Equal(image, File.ReadAllBytes(file));
			Assert.EndsWith(": Door - " + file, Assert.Single(messages));
			// The query shows a numeric a parameter appended to the bare URL.
			Assert.Matches(@"^/cam\.jpg\?a=\d+$", Assert.Single(requests));
		}

		[Fact]
		public void Tick_AppendsTicksWithAmpersandToQuery()
		{
			// With a query already present, the appended parameter must follow an ampersand.
			string url = StartCamera() + "?size=large";
			Capture capture = NewCapture();
			capture.Add("Door", url, 5, directory);

			TickAndWait(capture);

			Assert.Matches(@"^/cam\.jpg\?size=large&a=\d+$", Assert.Single(requests));
		}

		[Fact]
		public void Tick_UnreachableCamLogsErrorAndIsNotDueAgain()
		{
			// Nothing listens on this port, so the connection is refused.
			string url = "http://127.0.0.1:" + FreePort() + "/cam.jpg";
			string error = null;
			// The same URL is requested directly to learn the exact error text the event should
			// carry.
			try { WebRequest.Create(url).GetResponse(); }
			catch (WebException ex) { error = ex.Message; }
			Capture capture = NewCapture();
			capture.Add("Door", url, 5, Path.Combine(directory, "door"));

			TickAndWait(capture);
			capture.CloseApp();

			Assert.EndsWith(": Door - " + error, Assert.Single(messages));
			Assert.False(Directory.Exists(Path.Combine(directory, "door")));
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.Load("usersettings.xml");
			// The failed attempt is still recorded as a capture within the last minute.
			DateTime lastCapture = DateTime.Parse(xmlDoc.SelectSingleNode("/cams/cam/lastcapture").InnerText, CultureInfo.InvariantCulture);
			Assert.True(lastCapture > DateTime.Now.AddMinutes(-1));
		}

		[Fact]
		public void Tick_WhileCamsAreRemoved_DoesNotThrow()
		{
			// A capture time one day ahead keeps every cam not due, so Tick only walks the list.
			string lastCapture = DateTime.Now.AddDays(1).ToString(CultureInfo.InvariantCulture);
			string xml = "<cams>";
			// Two thousand cams make each Tick long enough to overlap the removals.
			for (int i = 0; i < 2000; i++) xml += CamXml("Cam" + i, "5", lastCapture);
			File.WriteAllText("usersettings.xml", xml + "</cams>");
			Capture capture = new Capture();
			Exception error = null;
			bool removing = true;
			Thread ticking = new Thread(() =>
			{
				// Volatile reads let the loop see the main thread's write and stop.
				try { while (Volatile.Read(ref removing)) capture.Tick(); }
				catch (Exception ex) { error = ex; }
			});
			ticking.Start();

			for (int i = 0; i < 20; i++) capture.RemoveAt(0);
			Volatile.Write(ref removing, false);
			ticking.Join();

			Assert.Null(error);
		}

		[Fact]
		public void CloseApp_SavesLastCapture_SoReloadedCamIsNotDue()
		{
			string url = StartCamera();
			Capture capture = NewCapture();
			capture.Add("Door", url, 5, directory);
			TickAndWait(capture);

			capture.CloseApp();
			// Cleared so that the next wait sees only events from the reloaded capture.
			captured.Reset();
			NewCapture().Tick();

			Assert.False(captured.Wait(1000), "reloaded cam was captured again");
			Assert.Single(requests);

			// Saved under one regional setting and read under another.
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			try
			{
				// The date is written under de-DE and read under en-US, so a culture-dependent
				// format would make the cam look due or fail to parse.
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				capture.CloseApp();
				Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
				NewCapture().Tick();
			}
			finally
			{
				// Restored even on failure, because later tests run on the same thread.
				Thread.CurrentThread.CurrentCulture = culture;
			}

			Assert.False(captured.Wait(1000), "cam reloaded under another culture was captured again");
			Assert.Single(requests);
		}
	}
}
