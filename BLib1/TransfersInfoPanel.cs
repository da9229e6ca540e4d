/*
 * Shows the details of one download as a column of eleven labels. Each label is written through
 * its own set-only property, so callers push values in and nothing is read back. Byte counts pass
 * through DownloadStatusManager.GetSizeString, seconds through GetTimeString and the status
 * through EnumStatusStrings. URLs and the save path appear as given, and percent and speed get a
 * decoded suffix.
 */
using System.Windows.Forms;
using GlobalUtils;

namespace BLib1
{
	//shows the values of the selected download, one label each
	public class TransfersInfoPanel : UserControl
	{
		private Label percentsLabel = new Label();
		private Label statusLabel = new Label();
		private Label totalSizeLabel = new Label();
		private Label sizeLeftLabel = new Label();
		private Label downloadedLabel = new Label();
		private Label speedLabel = new Label();
		private Label youTubeUrlLabel = new Label();
		private Label saveAsLabel = new Label();
		private Label videoUrlLabel = new Label();
		private Label elapsedTimeLabel = new Label();
		private Label timeLeftLabel = new Label();

		public TransfersInfoPanel()
		{
			InitializeComponent();
		}

		public int Percents
		{
			set
			{
				percentsLabel.Text = value.ToString() + StringCodec.DecodeBase64("JQA=");
			}
		}

		public EnumStatus Status
		{
			set
			{
				statusLabel.Text = EnumStatusStrings.GetString(value);
			}
		}

		public long TotalSize
		{
			set
			{
				totalSizeLabel.Text = DownloadStatusManager.GetSizeString(value);
			}
		}

		public long SizeLeft
		{
			set
			{
				sizeLeftLabel.Text = DownloadStatusManager.GetSizeString(value);
			}
		}

		public long Downloaded
		{
			set
			{
				downloadedLabel.Text = DownloadStatusManager.GetSizeString(value);
			}
		}

		public long Speed
		{
			set
			{
				speedLabel.Text = DownloadStatusManager.GetSizeString(value) + StringCodec.DecodeBase64("LwAgAHMAZQBjAA==");
			}
		}

		public string YouTubeUrl
		{
			set
			{
				youTubeUrlLabel.Text = value;
			}
		}

		public string SaveAs
		{
			set
			{
				saveAsLabel.Text = value;
			}
		}

		public string VideoUrl
		{
			set
			{
				videoUrlLabel.Text = value;
			}
		}

		public long ElapsedTime
		{
			set
			{
				elapsedTimeLabel.Text = DownloadStatusManager.GetTimeString(value);
			}
		}

		public long TimeLeft
		{
			set
			{
				timeLeftLabel.Text = DownloadStatusManager.GetTimeString(value);
			}
		}

		/// <summary>
		/// WinForms lays out top-docked controls starting from the last one added, so adding the
		/// array in reverse puts percentsLabel at the top and timeLeftLabel at the bottom.
		/// AutoEllipsis cuts long paths and URLs at the panel's width.
		/// </summary>
		private void InitializeComponent()
		{
			Label[] labels = { timeLeftLabel, elapsedTimeLabel, videoUrlLabel, saveAsLabel, youTubeUrlLabel,
				speedLabel, downloadedLabel, sizeLeftLabel, totalSizeLabel, statusLabel, percentsLabel };
			foreach(Label label in labels)
			{
				label.Dock = DockStyle.Top;
				label.AutoEllipsis = true;
				this.Controls.Add(label);
			}
		}
	}
}
