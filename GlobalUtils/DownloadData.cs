/*
 * Opens an HTTP response for a URL and, when the target file already has bytes, asks only for the
 * rest with a Range header. Create is the only way to build an instance. The caller reads
 * DownloadStream, appends from StartPoint and calls Close to release the response.
 */
using System;
using System.IO;
using System.Net;

namespace GlobalUtils
{
	//one HTTP response to download into a file, resumed from the bytes that the file already holds
	public class DownloadData
	{
		WebResponse response;
		Stream downloadStream;
		long fileSize;
		long startPoint;
		bool isProgressKnown;
		string fileName;

		public static bool Create(string url, string file, out DownloadData data)
		{
			data = null;
			long existing = File.Exists(file) ? new FileInfo(file).Length : 0;
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				if(existing > 0)
					request.AddRange(existing);
				HttpWebResponse response = (HttpWebResponse)request.GetResponse();

				data = new DownloadData();
				data.response = response;
				data.fileName = file;
				data.downloadStream = response.GetResponseStream();
				// ContentLength is -1 when the server sends no length.
				data.isProgressKnown = response.ContentLength >= 0;
				// Only a 206 answer keeps the bytes on disk; any other success to a range request
				// sends the whole body, so StartPoint stays 0.
				if(response.StatusCode == HttpStatusCode.PartialContent)
				{
					data.startPoint = existing;
				}
				else if(existing > 0)
				{
					//the server starts over: so does the file
					File.Open(file, FileMode.Truncate).Close();
				}
				// Example: 100000 bytes on disk and a 206 with ContentLength 300000 give FileSize
				// 400000; with no length FileSize is StartPoint - 1.
				data.fileSize = data.startPoint + response.ContentLength;
				return true;
			}
			catch(WebException)
			{
				// data stays null here; other exceptions, such as a file error while truncating,
				// reach the caller.
				return false;
			}
		}

		public long StartPoint
		{
			get
			{
				return startPoint;
			}
		}

		public long FileSize
		{
			get
			{
				return fileSize;
			}
		}

		public bool IsProgressKnown
		{
			get
			{
				return isProgressKnown;
			}
		}

		public Stream DownloadStream
		{
			get
			{
				return downloadStream;
			}
		}

		public string FileName
		{
			get
			{
				return fileName;
			}
		}

		public void Close()
		{
			response.Close();
		}
	}
}
