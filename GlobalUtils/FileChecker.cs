using System;
using System.IO;

namespace GlobalUtils
{
	public class FileChecker
	{
		#region Reserved Words in Windows File System at Name Space
		/*
		AUX, COM1, COM2, COM3, COM4, CON, LPT1, LPT2, LPT3, PRN
		and nul
		*/
		#endregion

		#region Invalid Characters in a Windows File System at Name Space
		/*
		characters whose integer representations are 0-31 ( less than ASCII space) 
		< > : " / \ | ? * 
		*/
		#endregion

		public FileChecker()
		{
		}
		/// <summary>
		/// get file name from the original file title
		/// deleting spechial chars
		/// </summary>
		static public string ToFile(string title)
		{
			return DeleteInvalidChars(title)+StringCodec.DecodeBase64("LgBzAHcAZgA=");
		}

		/// <summary>
		/// delete .swf from a filename
		/// </summary>
		static public string FromFile(string file)
		{
			return file.Remove(file.Length-4);
		}

		/// <summary>
		/// delete special chars in the name
		/// </summary>
		static public string DeleteInvalidChars(string str)
		{
			int length = str.Length;
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for(int i=0; i<length; i++)
			{
				if(IsValidChar(str[i]))
				{
					sb.Append(str[i]);
				}
			}
			return sb.ToString();
		}

		static bool IsValidChar(char c)
		{
			if(c=='*' || c== '<' || c=='>' || c=='[' || c==']' ||
				c=='=' || c=='"' || c=='/' || c=='\\' || c==',' ||
				c=='.' || c==':' || c==';' || c=='?' || c=='|')
				return false;
			int index = (int)c;

			//allow only visible chars
			if((index >= 32)&& (index <= 125))
			{
				return true;
			}
			return false;
		}

		public static string GetFileNameFromPath(string path)
		{
			string TheDir = Path.GetDirectoryName(path) + Path.DirectorySeparatorChar;
			return path.Replace(TheDir, "");
		}

	}
}
