/*
 * Holds a window's position, size, auto-start flag and full-screen flag, and saves or loads them
 * through the Save and Load overloads of the base Options class. Each field uses the same decoded
 * key string in Save and Load, so the values round-trip. The form constructor copies the current
 * geometry, and a new instance starts with FullScreen true.
 */
using System;
using System.Windows.Forms;

namespace GlobalUtils
{
	//some general options kept with this class
	public class GeneralOptions : Options
	{
		public int X;
		public int Y;
		public int Width;
		public int Height;
		public Boolean AutoStart;
		public Boolean FullScreen = true;

		public GeneralOptions(string productName): base(productName)
		{
		}

		public GeneralOptions(Form form, string productName):base(productName)
		{
			X = form.Location.X;
			Y = form.Location.Y;
			Width = form.Width;
			Height = form.Height;
			// FullScreen is true only when the form is maximized at the time of capture.
			FullScreen = form.WindowState == FormWindowState.Maximized;
		}
		public override void Save()
		{
			Save(StringCodec.DecodeBase64("WAA="), X);
			Save(StringCodec.DecodeBase64("WQA="), Y);
			Save(StringCodec.DecodeBase64("VwBpAGQAaAB0AA=="), Width);
			Save(StringCodec.DecodeBase64("SABlAGkAZwBoAHQA"), Height);
			Save(StringCodec.DecodeBase64("QQB1AHQAbwBTAHQAYQByAHQA"), AutoStart);
			Save(StringCodec.DecodeBase64("RgB1AGwAbABTAGMAcgBlAGUAbgA="), FullScreen);
		}
		
		public override void Load()
		{
			Load(ref X, StringCodec.DecodeBase64("WAA="));
			Load(ref Y, StringCodec.DecodeBase64("WQA="));
			Load(ref Width, StringCodec.DecodeBase64("VwBpAGQAaAB0AA=="));
			Load(ref Height, StringCodec.DecodeBase64("SABlAGkAZwBoAHQA"));
			Load(ref AutoStart, StringCodec.DecodeBase64("QQB1AHQAbwBTAHQAYQByAHQA"));
			Load(ref FullScreen, StringCodec.DecodeBase64("RgB1AGwAbABTAGMAcgBlAGUAbgA="));
		}
	}
}
