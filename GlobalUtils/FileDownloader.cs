/*
 * Downloads one URL to a local file in 1024-byte chunks, appending each chunk, and reports through
 * four events: StateChanged once after the source opens, ProgressChanged as a percentage when the
 * size is known, FileDownloaded on success, and CorruptionOcured on any failure or short download.
 * Callers cancel by signalling a ManualResetEvent stored in a shared Hashtable under the file's
 * name without its directory. The table is locked for every check: before starting, and both
 * before and after each chunk is written. The DownloadData object is closed in every exit path.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Collections;

namespace GlobalUtils
{
	public class FileDownloader : IDisposable
	{
		const int bufferSize = 1024;
		
		DownloadProgressHandler ProgressChangedHandler;
		DownloadProgressHandler FileDownloadedHandler;
		DownloadProgressHandler StateChangedHandler;
		DownloadProgressHandler CorruptionOcuredHandler;

		public FileDownloader()
		{
			// Sets the process-wide default proxy, with the current user's default credentials, so
			// it affects every later web request in the application, not only this instance.
			System.Net.GlobalProxySelection.Select = WebProxy.GetDefaultProxy();
			System.Net.GlobalProxySelection.Select.Credentials = CredentialCache.DefaultCredentials;
		}

		#region Events
		public event DownloadProgressHandler ProgressChanged
		{
			// Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
			// do not lose handlers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				ProgressChangedHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				ProgressChangedHandler -= value;
			}
		}

		public event DownloadProgressHandler FileDownloaded
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				FileDownloadedHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				FileDownloadedHandler -= value;
			}
		}

		public event DownloadProgressHandler StateChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				StateChangedHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				StateChangedHandler -= value;
			}
		}

		public event DownloadProgressHandler CorruptionOcured
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				CorruptionOcuredHandler += value;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				CorruptionOcuredHandler -= value;
			}
		}
		#endregion


		public void Download(string url, string file, Hashtable tableCancelEvents)
		{
			DownloadData info = null;
			try
			{
				lock(tableCancelEvents)
				{
					if(IsCancel(file, tableCancelEvents))
						return;
				}
					
				// A false result from DownloadData.Create is reported as a failure, and no other
				// events are raised.
				bool exists = DownloadData.Create(url, file, out info);
				if(exists == false)
				{
					raiseCorruptionOcured(StatusChangingID.Failed, file);
					return;
				}
				raiseStateChanged(info);


				byte[] buffer = new byte[bufferSize];
				// Counting starts at info.StartPoint, so progress includes the bytes already
				// accounted for; with StartPoint 2048 and one 1024-byte read, downloaded is 3072.
				long downloaded = info.StartPoint;

				Stream strm = info.DownloadStream;
				int len;
				// Thrown here and caught below, so a StartPoint above Int32.MaxValue ends as a
				// CorruptionOcured event.
				if(info.StartPoint > Int32.MaxValue)
				{
					throw new Exception(StringCodec.DecodeBase64("VABoAGUAIABkAG8AdwBuAGwAbwBhAGQAZQBkACAAcABhAHIAdAAgAGkAcwAgAHQAbwBvACAAbABhAHIAZwBlACAAdABvACAAcgBlAHMAdQBtAGUALgA="));
				}

				#region download 1 file
				bool canceled = false;
				while ( (len = strm.Read(buffer, 0, bufferSize)) > 0 )
				{
					lock(tableCancelEvents)
					{
						// Checking before the write means a chunk read after cancellation is not
						// written to disk.
						if(IsCancel(file, tableCancelEvents))
						{
							canceled = true;
							break;
						}
					}
					downloaded += len;

					if(info.IsProgressKnown)
					{
						raiseProgressChanged(downloaded, info);
					}

					// Write to a file stream
					writeFile(buffer, len, file);
					
					lock(tableCancelEvents)
					{
						if(IsCancel(file, tableCancelEvents) == true)
						{
							canceled = true;
							break;
						}
					}
				}
				// When the size is known and the stream ends early, for example at 8192 of 10240
				// bytes, the download is reported as failed and FileDownloaded is not raised.
				if(canceled == false && info.IsProgressKnown && downloaded < info.FileSize)
				{
					raiseCorruptionOcured(StatusChangingID.Failed, file);
					return;
				}
				lock(tableCancelEvents)
				{
					// A final 100% report is sent only when no cancellation was signalled.
					if (!IsCancel(file, tableCancelEvents))//can't use Thread.Abort, because it throw an exception
					{
						if(info.IsProgressKnown)
							raiseProgressChanged(info.FileSize, info);
					}
				}
				#endregion

				if(canceled == false)
				{
					raiseFileDownloaded(info);
				}
			}
			catch(Exception)
			{
				raiseCorruptionOcured(StatusChangingID.Failed, file);
			}
			finally
			{
				if(info != null)
					info.Close();
			}
		}

		void raiseStateChanged(DownloadData data)
		{
			if(StateChangedHandler != null)
				StateChangedHandler(this, new DownloadEventArgs(data, data.FileName));
		}

		void raiseFileDownloaded(DownloadData data)
		{
			if(FileDownloadedHandler != null)
				FileDownloadedHandler(this, new DownloadEventArgs(StatusChangingID.Downloaded, data.FileName));
		}

		void raiseCorruptionOcured(StatusChangingID err, string file)
		{
			if(CorruptionOcuredHandler != null)
			{
				CorruptionOcuredHandler(this, new DownloadEventArgs(err, file));
			}
		}
		void raiseProgressChanged(long position, DownloadData data)
		{
			// Truncating percentage: 3072 of 10240 bytes gives 30.
			int progress  = (int)( (double)(position)/data.FileSize*100.0);
			if(ProgressChangedHandler != null)
				ProgressChangedHandler(this, new DownloadEventArgs(progress, data.FileName));
		}

		/// <summary>
		/// The lookup uses only the file name, so two paths with the same name share one cancel
		/// event; WaitOne(0) polls without blocking and is true once the event is signalled.
		/// </summary>
		bool IsCancel(string file, Hashtable tableCancelEvents)
		{
			bool isCanceled = false;
			string fileName = FileChecker.GetFileNameFromPath(file);
			if(tableCancelEvents.ContainsKey(fileName ))
			{
				 ManualResetEvent CancelEvent = (ManualResetEvent)tableCancelEvents[fileName];
				lock(CancelEvent)
				{
					if (CancelEvent != null && CancelEvent.WaitOne(0, false))
						isCanceled = true;
				}
			}
			return isCanceled;
		}

		void writeFile(byte[] buffer, int len, string file)
		{
			FileStream fs = null;
			try
			{
				// The file is opened in Append mode and closed for every chunk, so data builds on
				// whatever the file already holds.
				fs = File.Open(file, FileMode.Append, FileAccess.Write);
				fs.Write(buffer, 0, len);
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(fs != null)
					fs.Close();
			}
		}

		public void Dispose()
		{
		}
	}
}
