/*
 * Keeps a list of web cams, downloads an image from each one on its own interval into a local
 * folder, and logs each result on the form. A 60000 ms timer starts a thread that runs
 * Capture.Tick. Tick queues a thread-pool download for each cam whose next capture time has
 * passed. Each download raises ImageCaptureEvent, and the form moves that event onto its UI thread
 * before showing it. Capture reads its cams from usersettings.xml when it is built and rewrites
 * that file after every add, every remove and when the form closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Xml;
using System.Web;
using System.Threading;
using System.Globalization;

namespace WebCamTimeLapse
{
	public partial class Form1 : Form
	{
		Capture capture;

		public Form1()
		{
			InitializeComponent();
			// Capture is built before RefreshList so the list box shows the cams loaded from disk.
			this.capture = new Capture();
			RefreshList();

			capture.ImageCaptureEvent += new ImageCaptureHandler(this.ImageCapturedEventHandler);
		}

		private void ImageCapturedEventHandler(string message)
		{
			// Messages arrive on thread-pool threads, so Invoke calls this method again on the UI
			// thread with the same message, and only that call reaches the else branch.
			if (this.InvokeRequired)
			{
				ImageCaptureHandler d = new ImageCaptureHandler(ImageCapturedEventHandler);
				this.Invoke(d, new object[] { message });
			}
			else
			{
				// The newest line goes to the top, and once there are more than 100 lines the
				// bottom one is dropped, so the list holds at most 100.
				lstOutput.Items.Insert(0, message);

				try
				{
					if (lstOutput.Items.Count > 100)
					{
						lstOutput.Items.RemoveAt(lstOutput.Items.Count - 1);
					}
				}
				catch { }
			}
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			// Tick gets its own thread so the UI thread keeps responding while the due cams are
			// found.
			ThreadStart ts = new ThreadStart(capture.Tick);
			Thread t = new Thread(ts);
			t.Start();
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			frmAdd f = new frmAdd();
			if (f.ShowDialog() == DialogResult.OK)
			{
				int interval;
				// The interval is in minutes. A value of zero or less still parses, and then the
				// cam is due on every tick because LastCapture plus that interval is already in
				// the past.
				if (!int.TryParse(f.Interval, out interval))
				{
					MessageBox.Show("The interval must be a whole number of minutes.", "Error Adding Web Cam", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}
				this.capture.Add(f.Description, f.URL, interval, f.LocalDirectory);
				RefreshList();
			}

		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			try
			{
				// With nothing selected this index is -1, so RemoveAt throws and the catch shows
				// the message.
				int i = lstWebCams.SelectedIndex;
				this.capture.RemoveAt(i);
				RefreshList();
			}
			catch (Exception ex)
			{
				MessageBox.Show("Error removing selected web cam from the list." +
					"\nPlease make sure a web cam is selected in the list box before clicking this." +
					"\n" + ex.ToString(), "Error Removing Web Cam", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// The list box keeps the same order as the cam list, so its selected index can be passed
		/// straight to RemoveAt.
		/// </summary>
		private void RefreshList()
		{
			lstWebCams.Items.Clear();
			lstWebCams.Items.AddRange(this.capture.GetCamNames().ToArray());
		}

		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Downloads still running must not report to a form that is gone.
			capture.ImageCaptureEvent -= new ImageCaptureHandler(this.ImageCapturedEventHandler);
			this.capture.CloseApp();
		}
	}

	class WebCam
	{
		public string Name;
		public string URL;
		public int Interval;
		public string LocalDirectory;
		/// <summary>
		/// A new cam starts at 1970-01-01, so its next capture is already past and it is fetched on
		/// the first tick.
		/// </summary>
		public DateTime LastCapture;

		/// <summary>
		/// For example, a last capture at 10:00 with an interval of 15 gives 10:15.
		/// </summary>
		public DateTime NextCapture
		{
			get
			{
				return LastCapture.AddMinutes(Interval);
			}
		}

		public WebCam(string name, string url, int interval, string localDir)
		{
			this.Name = name;
			this.URL = url;
			this.Interval = interval;
			this.LocalDirectory = localDir;
			this.LastCapture = new DateTime(1970, 1, 1);
		}
	}

	public delegate void ImageCaptureHandler(string message);

	class Capture
	{
		public event ImageCaptureHandler ImageCaptureEvent;

		private List<WebCam> webCams = new List<WebCam>();

		public Capture()
		{
			LoadSetup();
		}

		public void CloseApp()
		{
			SaveSetup();
		}

		public void Add(string name, string url, int interval, string localDir)
		{
			WebCam wc = new WebCam(name, url, interval, localDir);
			lock (webCams) webCams.Add(wc);

			SaveSetup();
		}

		public void RemoveAt(int index)
		{
			lock (webCams) webCams.RemoveAt(index);

			SaveSetup();
		}

		public List<string> GetCamNames()
		{
			List<string> list = new List<string>();
			foreach (WebCam wc in webCams)
				list.Add(wc.Name);

			return list;
		}

		public void Tick()
		{
			// Tick runs on its own thread while the form adds and removes cams, so it walks a copy.
			List<WebCam> cams;
			lock (webCams) cams = new List<WebCam>(webCams);
			foreach (WebCam wc in cams)
			{
				// CaptureImage sets LastCapture when it starts, which moves this due time forward.
				if (wc.NextCapture < DateTime.Now)
				{
					ThreadPool.QueueUserWorkItem(new WaitCallback(CaptureImage), wc);
				}
			}
		}

		private void CaptureImage(Object obj)
		{
			WebCam wc = (WebCam)obj;

			FileStream fs = null;
			Stream st = null;

			try
			{
				// LastCapture is set before the request, so a failed download also waits a full
				// interval before it is tried again.
				wc.LastCapture = DateTime.Now;

				// The query gets a Ticks value, so each request URL differs. For example, cam.jpg
				// becomes cam.jpg?a=<ticks>, and a URL that already has a query gets &a= instead.
				string separator = (wc.URL != null && wc.URL.Contains("?")) ? "&" : "?";
				WebRequest re = WebRequest.Create(wc.URL + separator + "a=" + DateTime.Now.Ticks.ToString()); 
				WebResponse rs = re.GetResponse();

				st = rs.GetResponseStream();

				// The file is named by its tick count and always ends in .jpg.
				string filename = Path.Combine(wc.LocalDirectory, DateTime.Now.Ticks.ToString() + ".jpg");

				if (!Directory.Exists(wc.LocalDirectory))
				{
					Directory.CreateDirectory(wc.LocalDirectory);
				}

				fs = new FileStream(filename, FileMode.Create);

				int current = -1;

				while ((current = st.ReadByte()) != -1)
				{
					fs.WriteByte((byte)current);
				}

				OnCapture(wc.Name, filename);
			}
			catch (Exception ex)
			{
				// On failure the error text stands where the file name would be in the logged
				// line.
				OnCapture(wc.Name, ex.Message);
			}
			finally
			{
				if (st != null) st.Close();
				if (fs != null) fs.Close();
			}
		}

		protected void OnCapture(string name, string filename)
		{
			ImageCaptureHandler handler = ImageCaptureEvent;
			if (handler != null)
			{
				// The line reads "time: name - file or error".
				string message = String.Format("{0}: {1} - {2}", DateTime.Now.ToString(), name, filename);
				handler(message);
			}
		}

		/// <summary>
		/// The whole file in the working directory is replaced, and LastCapture is written in the
		/// invariant culture so LoadSetup can parse it back.
		/// </summary>
		private void SaveSetup()
		{
			XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml("<cams></cams>");

			foreach (WebCam wc in webCams)
			{
				XmlNode node = xmlDoc.CreateElement("cam");
				node.AppendChild(CreateNode(xmlDoc, "name", wc.Name));
				node.AppendChild(CreateNode(xmlDoc, "interval", wc.Interval.ToString()));
				node.AppendChild(CreateNode(xmlDoc, "localdirectory", wc.LocalDirectory));
				node.AppendChild(CreateNode(xmlDoc, "lastcapture", wc.LastCapture.ToString(CultureInfo.InvariantCulture)));
				node.AppendChild(CreateNode(xmlDoc, "url", wc.URL));

				xmlDoc.DocumentElement.AppendChild(node);
			}

			xmlDoc.Save("usersettings.xml");
		}

		private XmlNode CreateNode(XmlDocument xmlDoc, string name, string value)
		{
			XmlNode node = xmlDoc.CreateElement(name);
			// Values are HTML-encoded here and GetSettingsValue decodes them, so the stored text
			// comes back as it went in.
			node.InnerText = HttpUtility.HtmlEncode(value);
			return node;
		}

		private void LoadSetup()
		{
			if (File.Exists("usersettings.xml"))
			{
				XmlDocument xmlDoc = new XmlDocument();
				// With no resolver, references to external resources in the file are not fetched.
				xmlDoc.XmlResolver = null;
				xmlDoc.Load("usersettings.xml");

				XmlNodeList childNodes = xmlDoc.SelectNodes("/cams/cam");

				foreach (XmlNode node in childNodes)
				{
					string name = GetSettingsValue(node, "name");
					string interval = GetSettingsValue(node, "interval");
					string localDir = GetSettingsValue(node, "localdirectory");
					string url = GetSettingsValue(node, "url");
					string lastCapture = GetSettingsValue(node, "lastcapture");

					// A cam whose interval does not parse is skipped; a date that does not parse
					// leaves the cam due at once. A missing child element still throws.
					int minutes;
					DateTime last;
					if (!int.TryParse(interval, out minutes)) continue;
					WebCam wc = new WebCam(name, url, minutes, localDir);
					if (DateTime.TryParse(lastCapture, CultureInfo.InvariantCulture, DateTimeStyles.None, out last)) wc.LastCapture = last;

					webCams.Add(wc);
				}
			}
		}

		private string GetSettingsValue(XmlNode node, string childName)
		{
			string ret = node.SelectSingleNode(childName).InnerText;
			ret = HttpUtility.HtmlDecode(ret);
			return ret;
		}

	}
}
