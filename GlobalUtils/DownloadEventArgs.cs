/*
 * Carries one download event: a StatusChangingID, the file it concerns and, for progress, a
 * percentage. Each constructor fixes the ID differently, and the DownloadData overload keeps
 * nothing of data. PercentDone is 0 unless the int overload was used.
 */
using System;

namespace GlobalUtils
{
	public delegate void DownloadProgressHandler(object sender, DownloadEventArgs e);

	public class DownloadEventArgs : EventArgs
	{
		StatusChangingID id;
		string filename;
		int percentDone;

		public DownloadEventArgs(StatusChangingID id, string filename)
		{
			this.id = id;
			this.filename = filename;
		}

		public DownloadEventArgs(int percentDone, string filename)
		{
			this.id = StatusChangingID.UpdatePercents;
			this.percentDone = percentDone;
			this.filename = filename;
		}

		//the download of data has started
		public DownloadEventArgs(DownloadData data, string filename)
		{
			this.id = StatusChangingID.StartDownload;
			this.filename = filename;
		}

		public StatusChangingID ID
		{
			get
			{
				return id;
			}
		}

		public string Filename
		{
			get
			{
				return filename;
			}
		}

		public int PercentDone
		{
			get
			{
				return percentDone;
			}
		}
	}
}
