/*
 * Holds a puzzle's clues and its grid of cells, and parses a plain text puzzle into one. Read
 * scans lines, where [V] and [H] headers choose which list the following rows of digits and spaces
 * feed; GetNumbers turns each row into a clue array, and the grid is then sized from the two list
 * counts.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;

namespace PicLogic
{
	/// <summary>
	/// 解答用紙クラス.
	/// </summary>
	public class Sheet
	{
		public List<ContinuityNumber[]> VertNumbers{get;set;}
		public List<ContinuityNumber[]> HorizNumbers{get;set;}
		/// <summary>
		/// The first dimension has one entry per VertNumbers array and the second one per
		/// HorizNumbers array, as Read builds it.
		/// </summary>
		public Brock[,] Brocks{get;set;}

		/// <value>
		/// 垂直連続数の最大個数
		/// </value>
		public int MaxVertNumbersCount
		{
			get
			{
				// Gives 0 when the list is empty.
				int max = 0;
				foreach(ContinuityNumber[] numbers in VertNumbers)
				{
					if(numbers.Length > max)
					{
						max = numbers.Length;
					}
				}
				return max;
			}
		}
	
		/// <value>
		/// 水平連続数の最大個数
		/// </value>
		public int MaxHorizNumbersCount
		{
			get
			{
				int max = 0;
				foreach(ContinuityNumber[] numbers in HorizNumbers)
				{
					if(numbers.Length > max)
					{
						max = numbers.Length;
					}
				}
				return max;
			}
		}
	
		/// <value>
		/// 水平Brockの個数
		/// </value>
		public int BrockHorizCount
		{
			get{return Brocks.GetLength(0);}
		}

		/// <value>
		/// 垂直Brockの個数
		/// </value>
		public int BrockVertCount
		{
			get{return Brocks.GetLength(1);}
		}
	}
	
	/// <summary>
	/// 問題を読み込むクラス
	/// </summary>
	public class ChallengeSheetReader
	{
		#region コンストラクタ
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public ChallengeSheetReader()
		{
		}
		#endregion
	
		#region パブリックメソッド
		/// <summary>
		/// フィールドの初期化.
		/// </summary>
		/// <param name="path">問題ファイルのパス</param>
		/// <returns>初期化済みのフィールド</returns>
		public static Sheet Read(string path)
		{
			List<ContinuityNumber[]> vertNumbers = new List<ContinuityNumber[]>();
			List<ContinuityNumber[]> horizNumbers = new List<ContinuityNumber[]>();
			char mode = '-';
	
			// FileShare.ReadWrite lets the file be opened while another process has it open for
			// writing.
			using(StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
			{
				while(!reader.EndOfStream)
				{
					string line = reader.ReadLine().Trim();
					if(!string.IsNullOrEmpty(line))
					{
						if(line.StartsWith("[V]"))
						{
							mode = 'V';
						}
						else if(line.StartsWith("[H]"))
						{
							mode = 'H';
						}
						else
						{
							// Lines that are neither headers nor only digits and spaces are
							// skipped, as are digit rows before any header, since GetNumbers
							// returns early for mode '-'.
							if(Regex.IsMatch(line, "^[0-9 ]+$"))
							{
								GetNumbers(vertNumbers, horizNumbers, mode, line);
							}
						}
					}
				}
			}
	
			// Each grid entry gets its own new Brock.
			Brock[,] brocks = new Brock[vertNumbers.Count, horizNumbers.Count];
			for(int hori = 0; hori < vertNumbers.Count; hori ++)
			{
				for(int vert = 0; vert < horizNumbers.Count; vert ++)
				{
					brocks[hori, vert] = new Brock();
				}
			}

			return new Sheet{VertNumbers = vertNumbers, HorizNumbers = horizNumbers, Brocks = brocks};
		}
		#endregion

		#region プライベートメソッド
		/// <summary>
		/// 連続数を取得する.
		/// </summary>
		/// <param name="vertNumbers">垂直連続数</param>
		/// <param name="horizNumbers">水平連続数</param>
		/// <param name="mode">'H'なら水平, 'V'なら垂直</param>
		/// <param name="line">読み込んだ1行</param>
		private static void GetNumbers(List<ContinuityNumber[]> vertNumbers, List<ContinuityNumber[]> horizNumbers, char mode, string line)
		{
			List<ContinuityNumber[]> numbers = null;
			switch(mode)
			{
			case 'H':
				numbers = horizNumbers;
				break;
			case 'V':
				numbers = vertNumbers;
				break;
			default:
				return;
			}
	
			// RemoveEmptyEntries drops the gaps left by repeated spaces.
			string[] split = line.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
			ContinuityNumber[] cns = new ContinuityNumber[split.Length];
			for(int i = 0; i < split.Length; i ++)
			{
				// Example: "3 1 2" gives clues with Number 3, 1, 2 and Index 0, 1, 2; Index
				// records the clue's position in its row.
				cns[i] = new ContinuityNumber{Number = int.Parse(split[i]), Index = i};
			}
			numbers.Add(cns);
		}
	
		#endregion
	}
}
