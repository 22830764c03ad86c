using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;

namespace Dbasic {
	/// <summary>
	/// The runtime's helpers that b4p calls. Files are found in the program folder b4pdir.
	/// </summary>
	public class Other {
		private b4p b4p;
		public Other(b4p b4p){
			this.b4p = b4p;
			b4p.caseNotCompare = new System.Collections.CaseInsensitiveComparer(b4p.cul);
			b4p.caseCompare = new System.Collections.Comparer(b4p.cul);
			b4p.numbersCompare = new CCompareNumbers();
		}
		/// <summary>
		/// start counts from 0.
		/// </summary>
		public string SubString(string text, int start, int count){
			return text.Substring(start, count);
		}
		public string GetStringFromObject(object o){
			return o == null ? "" : o.ToString();
		}
		public Bitmap GetBitmapFromString(string file){
			return new Bitmap(Path.Combine(b4p.b4pdir, file));
		}
		/// <summary>
		/// The stream stays open, as the image reads from it for as long as it lives.
		/// </summary>
		public Bitmap GetBitmapFromResource(string name){
			return new Bitmap(typeof(Other).Assembly.GetManifestResourceStream(name));
		}
		/// <summary>
		/// Adds the paths of the files in the program's folder that match the pattern to the list
		/// that htControls holds under listName, and returns how many there are.
		/// </summary>
		public int FileSearch(string listName, string folder, string pattern){
			string[] files = Directory.GetFiles(Path.Combine(b4p.b4pdir, folder), pattern);
			((ArrayList)b4p.htControls[listName]).AddRange(files);
			return files.Length;
		}
		/// <summary>
		/// 0 compares text without case, 1 with case, 2 by numeric value.
		/// </summary>
		public IComparer GetComparar(int mode){
			return new IComparer[]{b4p.caseNotCompare, b4p.caseCompare, b4p.numbersCompare}[mode];
		}
		public void Shell(string file, string args){
			System.Diagnostics.Process.Start(Path.Combine(b4p.b4pdir, file), args);
		}
	}
	/// <summary>
	/// Orders items by their numeric value.
	/// </summary>
	public class CCompareNumbers : IComparer {
		public int Compare(object x, object y){
			return double.Parse(x.ToString(), b4p.cul).CompareTo(double.Parse(y.ToString(), b4p.cul));
		}
	}
	public interface IStream {
		void Close();
	}
	public class CStreamWriter : StreamWriter, IStream {
		public CStreamWriter(string path, bool append, Encoding encoding) : base(path, append, encoding){
		}
	}
}
