/*
 * Keeps a WinForms ListView of downloads and an optional TransfersInfoPanel in step with download
 * events and with the files growing on disk. The constructor locates the columns by header text.
 * UpdateStatus, UpdateVideoInfo and SetItemStatus then find rows by cleaned title and route every
 * change through ApplyProperty, which writes the row's subitem and, when the row is the selected
 * one, the panel too. CalculateSpeed turns the growth of each file since the previous call into
 * speed, size left and time left, using byte counts that UpdateStatus recorded in tableSizes.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using GlobalUtils;
using System.Web;
using System.Web.UI;
using System.IO;
using System.Net;

namespace BLib1
{
	public class DownloadStatusManager
	{ 
		/// <summary>
		/// Maps a file name without its directory (matched against FileInfo.Name) to its
		/// VideoTitle. ManageItemsStatus reads it to get speed, elapsed time and total size, but
		/// nothing in this class adds to it.
		/// </summary>
		public Hashtable tableVideosInfo = new Hashtable();
		/// <summary>
		/// Keyed by ListViewItem; each value is a Pair of the file path and the file length seen at
		/// the last CalculateSpeed pass. A row gets an entry the first time UpdateStatus sees a
		/// percent update for an existing file, and rows without one report zero speed.
		/// </summary>
		private Hashtable tableSizes = new Hashtable();

		private ListView dListView;
		/// <summary>
		/// May be null, and then ApplyProperty never mirrors values to a panel.
		/// </summary>
		private TransfersInfoPanel infoPanel;

		private GlobalUtils.FileChecker FileChecker_ = new FileChecker();

		/// <summary>
		/// Each column field stays null when no header matches, and every writer checks for null
		/// first, so the grid can leave out any column.
		/// </summary>
		private ColumnHeader titleColumn;
		private ColumnHeader statusColumn;
		private ColumnHeader sizeColumn;
		private ColumnHeader progressColumn;
		private ColumnHeader resumeSupportColumn;
		private ColumnHeader speedColumn;
		private ColumnHeader leftColumn;

		/// <summary>
		/// Runs the header matching once. Columns added or renamed after construction are not
		/// picked up, and a header that matches twice keeps the last match.
		/// </summary>
		public DownloadStatusManager(ListView _listViewToManage, TransfersInfoPanel _infoPanel)
		{
			dListView = _listViewToManage;
			this.infoPanel = _infoPanel;

			foreach(ColumnHeader column in dListView.Columns)
			{

				if(column.Text != null && column.Text == /*Title*/StringCodec.DecodeBase64("VABpAHQAbABlAA=="))
				{
					titleColumn = column;
				}

				if(column.Text != null && column.Text == /*Status*/StringCodec.DecodeBase64("UwB0AGEAdAB1AHMA"))
				{
					statusColumn = column;
				}

				if(column.Text != null && column.Text == /*Size*/StringCodec.DecodeBase64("UwBpAHoAZQA="))
				{
					sizeColumn = column;
				}

				if(column.Text != null && column.Text == /*Progress*/StringCodec.DecodeBase64("UAByAG8AZwByAGUAcwBzAA=="))
				{
					progressColumn = column;
				}
				if(column.Text != null && column.Text ==/* Resume Support*/StringCodec.DecodeBase64("UgBlAHMAdQBtAGUAIABTAHUAcABwAG8AcgB0AA=="))
				{
					resumeSupportColumn = column;
				}

				if(column.Text != null &&  column.Text ==  /*Download Speed*/StringCodec.DecodeBase64("RABvAHcAbgAgAFMAcABlAGUAZAA="))
				{
					speedColumn = column;
				}

				if(column.Text != null && column.Text ==  /*Left*/StringCodec.DecodeBase64("TABlAGYAdAA="))
				{
					leftColumn = column;
				}

			}
		}

		/// <summary>
		/// Values above 1048576 are divided by 1048576 and those from 1024 up by 1024, each taking
		/// its own suffix. For example, 2048 gives 2 and 3145728 gives 3. Exactly 1048576 goes to
		/// the 1024 branch and shows as 1024.
		/// </summary>
		public static string GetSizeString(long value)
		{

			double lValue=value;
			string suffix= /*B*/StringCodec.DecodeBase64("IABiAA==");

			if(lValue>1048576)
			{
				lValue/=1048576;
				suffix=/*MB*/StringCodec.DecodeBase64("IABNAGIA");
			}
			else
			{
				if(lValue>=1024) 
				{ 
					lValue/=1024;
					suffix=/*KB*/StringCodec.DecodeBase64("IABLAGIA"); 
				}
			}
			
			// Zero or negative input is shown as 0 with the dash suffix.
			if (lValue<=0) { lValue = 0; suffix=/*-*/StringCodec.DecodeBase64("LQA="); }

			string sizeStr=String.Format(/*{0:#.##}*/StringCodec.DecodeBase64("ewAwADoAIwAuACMAIwB9AA=="),lValue);
			return sizeStr+suffix;
		}


		public static string GetTimeString(long value)
		{
			return GetTimeString(value,0);
		}

		/// <summary>
		/// Emits at most two units because depth stops at 2. For example, 3725 seconds gives 1 with
		/// the hour suffix, then 2 with the minute suffix, and the 5 seconds are dropped.
		/// </summary>
		private static string GetTimeString(long   value,int current_depth)
		{
			if(current_depth>=2)  return "";
			current_depth++;

			// A month counts as 30 days and a year as 365 days, so the values are approximate.
			const long year  = 60*60*24*365;
			const long month = 60*60*24*30;
			const long day   = 60*60*24;
			const long hour  = 60*60;
			const long min   = 60;
			long  newValue=0;
			long remValue=0;

			// A negative duration gives an empty string at any depth.
			if(value<0) return "";
			if(value>=year)
			{
				newValue=DivideWithRemainder(value, year, ref remValue);
				return newValue.ToString()+ /*y*/StringCodec.DecodeBase64("eQAgAA==")+GetTimeString(remValue,current_depth);
			}
			if(value>=month)
			{
				newValue=DivideWithRemainder(value, month, ref remValue);
				return newValue.ToString()+ /*m*/StringCodec.DecodeBase64("bQAgAA==")+GetTimeString(remValue,current_depth);
			}
			if(value>=day)
			{
				newValue=DivideWithRemainder(value, day, ref remValue);
				return newValue.ToString()+ /*d*/StringCodec.DecodeBase64("ZAAgAA==")+GetTimeString(remValue,current_depth);
			}
			if(value>=hour)
			{
				newValue=DivideWithRemainder(value, hour, ref remValue);
				return newValue.ToString()+ /*h*/StringCodec.DecodeBase64("aAAgAA==")+GetTimeString(remValue,current_depth);
			}
			if(value>=min)
			{
				newValue=DivideWithRemainder(value, min, ref remValue);
				return newValue.ToString()+ /*m*/StringCodec.DecodeBase64("bQAgAA==") +GetTimeString(remValue,current_depth);
			}
			return value.ToString()+/*s*/StringCodec.DecodeBase64("cwAgAA==");
		}

		/// <summary>
		/// Integer division truncates toward zero, and the remainder comes back through the ref
		/// argument.
		/// </summary>
		private static long DivideWithRemainder(long x, long by,  ref long remainderRef)
		{
			long result = x / by;
			remainderRef = x % by;
			return result;
		}


		/// <summary>
		/// Each pass measures growth against the lengths stored by the previous pass, so the speed
		/// is in bytes per interval between calls, and ElapsedTime advances by one per call while
		/// downloading.
		/// </summary>
		public void CalculateSpeed()
		{
			long sizeLeft=0;
			long prevDur;
			long totalSize;
			long left;
			long speed;
			foreach (ListViewItem it  in dListView.Items)
			{
				speed=ManageItemsStatus(it, out sizeLeft, out prevDur , out totalSize, out left) ;

				ApplyProperty(it,speed,EnumApplyedProperty.Speed);
				
				ApplyProperty(it,sizeLeft,EnumApplyedProperty.SizeLeft);

				// A zero downloaded size or elapsed time leaves the panel's previous value in
				// place.
				if(totalSize!=0)
					ApplyProperty(it,totalSize,EnumApplyedProperty.DownloadedSize);
			
				if(prevDur!=0)
					ApplyProperty(it,prevDur,EnumApplyedProperty.ElapsedTime);

				ApplyProperty(it,left,EnumApplyedProperty.TimeLeft);
			}

		}	
		
		public EnumStatus GetStatusFromItem(ListViewItem item)
		{

			EnumStatus status=EnumStatus.None;
			if(statusColumn!=null)
			{

				// The subitem index is the status column's DisplayIndex, and a row whose status
				// text isn't recognised gives whatever GetStatus maps it to.
				status=EnumStatusStrings.GetStatus(item.SubItems[statusColumn.DisplayIndex].Text);
			}
			return status;
		
		}

		/// <summary>
		/// Only a VideoInfo carries size, URL and resume data. Any other VideoTitle updates just
		/// the page URL, the save path and the title.
		/// </summary>
		public void UpdateItemWithInfo(ListViewItem item, VideoTitle vTitle)
		{
			if((vTitle is VideoInfo))
			{
				VideoInfo vInfo=(VideoInfo)vTitle;
				ApplyProperty(item,vInfo.Size,EnumApplyedProperty.TotalSize);


				double percentDone=0;
				// A size of -1 skips the disk check, so percentDone stays 0 and size left becomes
				// -1, which GetSizeString shows as the dash.
				if(vInfo.Size!=-1)
				{
					long fileLength=0;

					// The progress is read from the file on disk at Globals.OutDir plus the file
					// name. A missing file counts as zero bytes.
					if(System.IO.File.Exists(Globals.OutDir+vInfo.FileName))
					{
						System.IO.FileInfo fi=new System.IO.FileInfo(Globals.OutDir+vInfo.FileName);
						fileLength=fi.Length;
					}
					// A zero size gives 0% rather than dividing by zero. A file larger than the
					// reported size is capped at 100%.
					if(vInfo.Size!=0)
					{
						percentDone=((double)fileLength/vInfo.Size)*100;
						if(percentDone>100)
							percentDone=100;
					}
					else
						percentDone=0;
					
					ApplyPercents(item,(int)percentDone);
				}

				// Uses the unrounded percent. For example, size 1000 with 250 bytes on disk gives
				// 25%, leaving 750.
				ApplyProperty(item,(long)(vInfo.Size*((100-percentDone)/100)),EnumApplyedProperty.SizeLeft); 

				ApplyProperty(item,GetResumeSupportString(vInfo),EnumApplyedProperty.ResumSupport);

				ApplyProperty(item,vInfo.URL,EnumApplyedProperty.VideoUrl);
			} 

			ApplyProperty(item,vTitle.YouTubePage,EnumApplyedProperty.YouTubeUrl);
			ApplyProperty(item,vTitle.FullFileName,EnumApplyedProperty.SaveAs);
			ApplyProperty(item,vTitle.Title,EnumApplyedProperty.Title);
		}


		public void SetItemStatus(string title,GlobalUtils.EnumStatus status)
		{
			// Strips invalid characters first, because GetItemStringIndex compares against cleaned
			// column text.
			ListViewItem it=FindItem(FileChecker.DeleteInvalidChars(title));

			if( it!=null)
			{
				SetItemStatus(it, status);
			}
		}

		public void SetItemStatus(GlobalUtils.VideoTitle vTitle,GlobalUtils.EnumStatus status)
		{
			// The title is used as given, so it must already be free of the characters
			// DeleteInvalidChars removes, or no row matches.
			ListViewItem it=FindItem(vTitle.Title);


			if( it!=null)
			{
				// Resets the elapsed counter so a finished download doesn't keep an old duration.
				if(status==EnumStatus.Finished)
				{
					vTitle.ElapsedTime=0;
				}

				SetItemStatus(it, status);
			}
		}

		public void SetItemStatus(ListViewItem it,GlobalUtils.EnumStatus status)
		{	
			ApplyProperty(it,status,EnumApplyedProperty.Status);
		}

		public void UpdateStatus(DownloadEventArgs e)
		{
			// Looks up the row through the file name derived from the event's path. Events for
			// files with no matching row are ignored.
			int index=GetItemStringIndex(GlobalUtils.FileChecker.FromFile(GlobalUtils.FileChecker.GetFileNameFromPath(e.Filename)));
			
			if(index!=-1)
			{
				ListViewItem it;
				if((e.ID & GlobalUtils.StatusChangingID.UpdatePercents)== GlobalUtils.StatusChangingID.UpdatePercents)
				{
					it=dListView.Items[index];

					// Records the length of the file as first seen, so the first CalculateSpeed
					// pass measures growth from this point. Later updates never reset it.
					if(System.IO.File.Exists(e.Filename)&& !tableSizes.ContainsKey(it))
					{
						System.IO.FileInfo fi=new System.IO.FileInfo(e.Filename);
						long docSize=fi.Length;
						tableSizes.Add(it,new Pair(e.Filename,docSize));
					} 

					ApplyPercents(it,e.PercentDone);

					// Re-enters with a StartDownload event for the same file, so the percent
					// update also marks the row through the status branch below.
					UpdateStatus(new DownloadEventArgs(StatusChangingID.StartDownload, e.Filename));

				}
				else
				{
					if(statusColumn!=null)
					{
						// The checks run in order and later matches overwrite earlier ones, so
						// with several flags set, Fallen wins over ConectionClosed, then
						// StartDownload, then Failure. An event with none of these flags writes
						// None.
						GlobalUtils.EnumStatus st=GlobalUtils.EnumStatus.None;

						if(( e.ID & StatusChangingID.Failure)==StatusChangingID.Failure)
						{
							st= GlobalUtils.EnumStatus.Failed;
						}
						if(( e.ID & StatusChangingID.StartDownload)==StatusChangingID.StartDownload)
						{
							st= GlobalUtils.EnumStatus.Downloading;
						}
						if(( e.ID & StatusChangingID.ConectionClosed)==StatusChangingID.ConectionClosed)
						{
							st= GlobalUtils.EnumStatus.Finished;
						}
						// A Fallen flag maps the row back to Started.
						if(( e.ID & StatusChangingID.Fallen)==StatusChangingID.Fallen)
						{
							st= GlobalUtils.EnumStatus.Started;
						}

						it=dListView.Items[index];

						ApplyProperty(it,st,EnumApplyedProperty.Status);

					}

				}
			}
		}

		public void UpdateVideoInfo(GlobalUtils.VideoInfo videoInfo)
		{
			int index=GetItemStringIndex(videoInfo.Title);
			if(index!=-1)
			{
				System.Windows.Forms.ListViewItem item=dListView.Items[index];
				
				UpdateItemWithInfo(item,videoInfo); 
			}
			else 
			{
				// When no row has this title, the user gets a message box and nothing is updated.
				System.Windows.Forms.MessageBox.Show(/*There was no title found*/StringCodec.DecodeBase64("VABoAGUAcgBlACAAdwBhAHMAIABuAG8AIAB0AGkAdABsAGUAIABmAG8AdQBuAGQA"));
			}
		}

		public void SetTitle(ListViewItem item, string title)
		{
			ApplyProperty(item,title,EnumApplyedProperty.Title);
		}

		/// <summary>
		/// Returns the first row whose cleaned title equals the argument, or null.
		/// </summary>
		public System.Windows.Forms.ListViewItem FindItem(string title)
		{
			ListViewItem item=null;

			int index=GetItemStringIndex(title);

			if(index!=-1)
			{
				item=dListView.Items[index];

			}
			return item;
		}

		private string GetResumeSupportString(VideoInfo vInfo)
		{
			// Reports the first string unless the server answered with 200 OK, which means the
			// response was the full body instead of a partial range.
			string strStatus=/*Supported*/StringCodec.DecodeBase64("UwB1AHAAcABvAHIAdABlAGQA");
			if(vInfo.StatusCode==HttpStatusCode.OK)
				strStatus=/*Not Supported*/StringCodec.DecodeBase64("TgBvAHQAIABTAHUAcABwAG8AcgB0AGUAZAA=");
			return strStatus;
		}



		/// <summary>
		/// Scans rows linearly and stops at the first match. It returns -1 when there is no title
		/// column or no match, and the comparison is case-sensitive.
		/// </summary>
		private int GetItemStringIndex(string title)
		{
			int count=dListView.Items.Count;
			int index=-1;
			string it="";

			if(titleColumn!=null)
			{
				for(int i=0;i<count; i++)
				{
					it=dListView.Items[i].SubItems[titleColumn.DisplayIndex].Text;
					it=FileChecker.DeleteInvalidChars(it);
	
					if(title==it)
					{
						index=i;
						break;
					}
				}
			}
			return index;
		}



		private void UpdatePercentOnControl(int percentDone,ListViewItem item  )
		{
			if(progressColumn!=null)
			{
				// Assumes the progress subitem is an EXControlListViewSubItem hosting a
				// ProgressBar. The value must lie within the bar's Minimum..Maximum, since
				// ProgressBar.Value throws otherwise.
				EXControlListViewSubItem subItem=(EXControlListViewSubItem)item.SubItems[progressColumn.DisplayIndex];
			
				ProgressBar  pb=(ProgressBar)subItem.MyControl;  

				if(pb.Value!=percentDone)
					pb.Value=percentDone;
			
			}

		}

		/// <summary>
		/// Returns zero for every output unless the row has a tableSizes entry and the recorded
		/// file still exists.
		/// </summary>
		private int  ManageItemsStatus(ListViewItem item, out long  sizeLeft,out long elapsedTimePrev, out long totalDownloaded, out long timeLeft) 
		{
			sizeLeft=0;
			elapsedTimePrev=0;
			totalDownloaded=0;
			timeLeft=0;

			int speed=0;
			if(tableSizes.ContainsKey(item))
			{ 
				Pair item1=(Pair)tableSizes[item];

				if((item1!=null)&&(System.IO.File.Exists((string)item1.First) )) 
				{
					System.IO.FileInfo fi=new System.IO.FileInfo((string)item1.First);
					long prevDock=(long)item1.Second;
					long nowDock=fi.Length;

					totalDownloaded=nowDock;


					// For example, a stored 1,000,000 bytes and 1,250,000 now gives a difference
					// of 250,000. The new length then becomes the baseline for the next pass.
					int	difference=(int)(nowDock-prevDock);
					item1.Second=nowDock;
					

					speed=difference;

                  
					if(tableVideosInfo.ContainsKey(fi.Name))
					{
						VideoTitle vi=(VideoTitle)tableVideosInfo[fi.Name];

						// When the file name is in tableVideosInfo, the VideoTitle's own
						// CalculateSpeed replaces the raw difference.
						speed=vi.CalculateSpeed(difference);

						if(vi.Status==GlobalUtils.EnumStatus.Finished)
						{
							vi.ElapsedTime=0;
						}

						// The elapsed counter grows only while the status is Downloading, and is
						// cleared once it is Finished.
						if(vi.Status==GlobalUtils.EnumStatus.Downloading) 
						{
							vi.ElapsedTime++;
						}
						elapsedTimePrev=vi.ElapsedTime;
    
						VideoInfo vInfo=vi as VideoInfo;
						if(vInfo!=null)
						{
							if(totalDownloaded!=0)   vInfo.Downloaded=totalDownloaded;

							long totalSize=vInfo.Size;

							// With 5,000,000 bytes left at 250,000 per interval, timeLeft is 20
							// intervals. A zero speed gives 0, and a zero total size leaves both
							// at zero.
							if(totalSize!=0)
							{ 
								sizeLeft=totalSize - nowDock;

								if(speed!=0)
									timeLeft=sizeLeft/speed;
								else
									timeLeft=0;
							}
						}
					}
				}
			}

			return speed;
		}


		/// <summary>
		/// Stores the percent on the row's VideoInfo tag too, so the model and the grid agree.
		/// </summary>
		private void ApplyPercents(ListViewItem item, int percentDone)
		{
			VideoInfo vInfo=item.Tag as VideoInfo;
			if(vInfo!=null)
			{
				vInfo.Percents=percentDone;
			}
			ApplyProperty(item,percentDone,EnumApplyedProperty.Percent);
		}

		/// <summary>
		/// Each case unboxes value to one exact type, so callers must pass a long for sizes, speeds
		/// and times, an int for Percent, an EnumStatus for Status, a Uri for YouTubeUrl and
		/// strings otherwise, or the cast throws.
		/// </summary>
		private void ApplyProperty(ListViewItem item,object value, EnumApplyedProperty property)
		{
			// Only the first selected row is mirrored to the panel. Other rows update only their
			// grid cells.
			ListViewItem selItem=GetSelectedItem();
			bool itemIsSelectedItem=false;

			if(infoPanel!=null && item.Equals(selItem))
			{
				itemIsSelectedItem=true;
			}

			switch(property)
			{
				case EnumApplyedProperty.Title:

					string title=(string)value;


			
					if(titleColumn!=null)
					{
						System.Windows.Forms.ListViewItem.ListViewSubItem subItem=item.SubItems[titleColumn.DisplayIndex];
						if(subItem.Text!=title)
							subItem.Text=title;
					}

					break;


				case EnumApplyedProperty.Percent:

					int percent=(int)value;
					
					UpdatePercentOnControl(percent,item);
					
					if(itemIsSelectedItem)  infoPanel.Percents=percent;
					break;

				case EnumApplyedProperty.ResumSupport:

					string resumString=(string)value;

					if(resumeSupportColumn!=null)
					{
						System.Windows.Forms.ListViewItem.ListViewSubItem sI=item.SubItems[resumeSupportColumn.DisplayIndex];
						if(sI.Text!=resumString)
							sI.Text=resumString;
					}
			
					break;

				case EnumApplyedProperty.Status:

					GlobalUtils.EnumStatus st=(GlobalUtils.EnumStatus)value;

			
					// Status is also written to the row's VideoTitle tag, which lets
					// ManageItemsStatus count elapsed time from it.
					if(item.Tag is VideoTitle) 
						(item.Tag as VideoTitle).Status=st;

					if(statusColumn!=null)
					{
						System.Windows.Forms.ListViewItem.ListViewSubItem sI=item.SubItems[statusColumn.DisplayIndex];
						
						// Waiting, Downloading, Done 
						string strSt=GlobalUtils.EnumStatusStrings.GetString(st);

						if(sI.Text!=strSt)
							sI.Text=strSt;

					}

					if(itemIsSelectedItem)  infoPanel.Status=st;
			
					break;
					/*value in bytes */
				case EnumApplyedProperty.TotalSize:

					long totalSize=(long)value;

					if(sizeColumn!=null)
					{
						System.Windows.Forms.ListViewItem.ListViewSubItem sI=item.SubItems[sizeColumn.DisplayIndex];
						string strTotalSize=GetSizeString(totalSize);
						if(sI.Text!=strTotalSize)
							sI.Text=strTotalSize;
					}


					if(itemIsSelectedItem)   infoPanel.TotalSize=totalSize;
					
					break;
				case EnumApplyedProperty.SizeLeft:

					long sizeLeft=(long)value;

					if(leftColumn!=null)
					{
						System.Windows.Forms.ListViewItem.ListViewSubItem sI=item.SubItems[leftColumn.DisplayIndex];
						string strLeft=GetSizeString(sizeLeft);

						if(sI.Text!=strLeft)
							sI.Text=strLeft;
					}
					if(itemIsSelectedItem)  infoPanel.SizeLeft=sizeLeft;
			
					break;

				case EnumApplyedProperty.DownloadedSize:

					long downloadedSize=(long)value;

					if(itemIsSelectedItem) infoPanel.Downloaded=downloadedSize;
	
					break;
				case EnumApplyedProperty.Speed:

					long curSpeed=(long)value;

					if(speedColumn!=null)
					{
						System.Windows.Forms.ListViewItem.ListViewSubItem sI=item.SubItems[speedColumn.DisplayIndex];
						string strSpeed;
						// A zero speed shows the dash instead of a size per second.
						if(curSpeed!=0)  strSpeed=GetSizeString(curSpeed)+/*/ sec*/StringCodec.DecodeBase64("LwAgAHMAZQBjAA==");
						else             strSpeed=/*-*/StringCodec.DecodeBase64("LQA=");
						
						if(sI.Text!=strSpeed)
							sI.Text=strSpeed;
					}

					if(itemIsSelectedItem) infoPanel.Speed=curSpeed;
	
					break;


				case EnumApplyedProperty.YouTubeUrl:

					Uri youTubePageHref=(Uri)value;

			
					if(itemIsSelectedItem)  infoPanel.YouTubeUrl= youTubePageHref.ToString();
			
					break;
				case EnumApplyedProperty.SaveAs:

					string SaveAs=(string)value;

					if(itemIsSelectedItem)  infoPanel.SaveAs=SaveAs;
			
					break;
				case EnumApplyedProperty.VideoUrl:

					string videoUrl=(string)value;

					if(itemIsSelectedItem)   infoPanel.VideoUrl=videoUrl;
			
					break;
			
				case EnumApplyedProperty.ElapsedTime:

					long elapsedTime=(long)value;

					if(itemIsSelectedItem)   infoPanel.ElapsedTime=elapsedTime;
			
					break;
				case EnumApplyedProperty.TimeLeft:

					long timeLeft=(long)value;

					if(itemIsSelectedItem)   infoPanel.TimeLeft=timeLeft;
			
					break;
			}
		}

		/// <summary>
		/// Returns the first selected row, or null when nothing is selected.
		/// </summary>
		private ListViewItem GetSelectedItem()
		{
			if(dListView.SelectedItems!=null && dListView.SelectedItems.Count>0)
			{
				return dListView.SelectedItems[0];
			} 
			return null;
		}
	}
}
