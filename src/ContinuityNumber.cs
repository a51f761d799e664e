/*
 * Holds one clue of a row or column: the run length, how many of its cells are painted so far, and
 * its position in the clue list; Fixed turns true once the painted count equals the run length.
 */
using System;

namespace PicLogic
{
	/// <summary>
	/// 連続数を表す
	/// </summary>
	public class ContinuityNumber
	{
		/// <summary>
		/// All three values are kept as bytes, so the int setters cannot hold values outside 0 to
		/// 255.
		/// </summary>
		private byte _number;
		private byte _fillCount;
		private byte _index;
	
		#region プロパティ
		/// <value>連続数</value>
		public int Number
		{
			get{return _number;}
			set{_number = (byte)value;}
		}
		
		/// <value>現在まで決定した連続数</value>
		public int FillCount
		{
			get{return _fillCount;}
			set{_fillCount = (byte)value;}
		}
		
		/// <value>連続数を一意に特定するインデックス値</value>
		public int Index
		{
			get{return _index;}
			set{_index = (byte)value;}
		}
		
		/// <value>連続数が確定済みならtrue</value>
		public bool Fixed
		{
			get{return Number == FillCount;}
		}
		#endregion

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public ContinuityNumber()
		{
			Number = 0;
			FillCount = 0;
		}

		/// <summary>
		/// 文字列化.
		/// </summary>
		/// <returns>文字列化した値</returns>
		public override string ToString()
		{
			return string.Format("[ContinuityNumber Number={0}, FillCount={1}, Index={2}]", _number, _fillCount, _index);
		}
	}
}
