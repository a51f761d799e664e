using System;

namespace PicLogic
{
	/// <summary>
	/// 1マスを表す.
	/// </summary>
	public class Brock
	{
		#region プロパティ
		/// <value>マスの状態</value>
		public BrockState State{get;set;}

		/// <value>列の連続数のIndex. -1は未割当て</value>
		public int VertNumIndex{get;set;}

		/// <value>行の連続数のIndex. -1は未割当て</value>
		public int HorizNumIndex{get;set;}
		#endregion

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public Brock()
		{
			VertNumIndex = -1;
			HorizNumIndex = -1;
		}
	}
}
