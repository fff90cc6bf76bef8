using System.Text;

using System.Security.Cryptography;

using System.Collections.Generic;

using System;

using CarGame.Entity;

using CarGame.Utils;

namespace CarGame.Utils{
	public class StringUtils{

		/// <summary>
		/// 将金币数格式化为万 金币后加"万"，四舍五入保留1位小数
		/// </summary>
		/// <returns>The coins.</returns>
		/// <param name="Coins">Coins.</param>
		public static string FormatCoins(int Coins){
			// Values up to 9999, including zero and negatives, are shown unchanged.
			if(Coins <= 9999){
				return Coins.ToString();
			}
			// Rounds to one decimal place, e.g. 12345 gives "1.2万" and 99999 gives "10.0万".
			return (Coins * 1.0 / 10000).ToString("0.0") + "万";
		}

		/// <summary>
		/// 将金币数格式化为万 金币后加"万"，四舍五入保留1位小数
		/// </summary>
		/// <returns>The coins.</returns>
		/// <param name="Coins">Coins.</param>
		public static string FormatCoins(string Coins){

			// Text that is not an int, or that overflows int, is returned unchanged. Null input
			// returns null.
			try{
				return FormatCoins(int.Parse(Coins));
			}catch(Exception){
				return Coins;
			}
		}

		/// <summary>
		/// 将分转换为元 分/100后向下取2位小数
		/// </summary>
		/// <returns>The diomonds.</returns>
		/// <param name="diamonds">Diamonds.</param>
		public static string ConvertDiamonds(int diamonds){

			// Whole hundreds print with no decimals, e.g. 300 gives "3".
			if(diamonds % 100 == 0){
				return (diamonds / 100).ToString();
			}else{
				// Otherwise two decimals are printed, e.g. 250 gives "2.50" and 12345 gives
				// "123.45".
				return (diamonds * 1.0 / 100).ToString("0.00");
			}
		}

		/// <summary>
		/// 将double数据类型向下取两位小数
		/// </summary>
		/// <returns>The double2.</returns>
		/// <param name="data">Data.</param>
		public static double FormatDouble2(double data){
			// Truncates toward zero, e.g. 1.239 gives 1.23 and -1.239 gives -1.23.
			return (double)(Math.Truncate((decimal)data * 100) / 100);
		}

		/// <summary>
		/// md5
		/// </summary>
		/// <param name="txt">Text.</param>
		/// <returns>The MD5.</returns>
		public static string GenerateMD5(string txt){
			// Returns 32 lowercase hex characters of the MD5 of the UTF-8 bytes.
			using(MD5 mi = MD5.Create()){
				//开始加密
				byte[] buffer = Encoding.UTF8.GetBytes(txt);
				byte[] newBuffer = mi.ComputeHash(buffer);
				StringBuilder sb = new StringBuilder();

				for(int i = 0; i < newBuffer.Length; i++){
					sb.Append(newBuffer[i].ToString("x2"));
				}
				return sb.ToString();
			}
		}

		/// <summary>
		/// 字符串转16进制字节数组
		/// </summary>
		/// <returns>The to HEX byte.</returns>
		/// <param name="hexString">Hex string.</param>
		public static byte[] strToToHexByte(string hexString){

			// Spaces are removed first, so "0A 1B" reads as "0A1B".
			hexString = hexString.Replace(" ", "");

			// With an odd length, "0" is inserted before the last character, e.g. "ABC" becomes
			// "AB0C".
			if ((hexString.Length % 2) != 0){
				hexString = hexString.Insert(hexString.Length - 1, 0.ToString());
			}

			byte[] returnBytes = new byte[(hexString.Length / 2)];

			for (int i = 0; i < returnBytes.Length; i++){
				// Any character that is not hex throws a FormatException. Null input throws before
				// this point.
				returnBytes[i] = Convert.ToByte(hexString.Substring(i * 2, 2), 16);
			}
			return returnBytes;
		}

		/// <summary>
		/// 拼接参数
		/// </summary>
		/// <returns>The to string.</returns>
		/// <param name="parameters">Parameters.</param>
		public static string ParseToString(IDictionary<string, string> parameters){ 
		
			// Copying into a SortedDictionary orders the pairs by key, so output does not depend
			// on the caller's insertion order. A null dictionary throws.
			IEnumerator<KeyValuePair<string,string>> enumerator = new SortedDictionary<string, string>(parameters).GetEnumerator(); 

			StringBuilder strB = new StringBuilder("");

			while (enumerator.MoveNext()) {

				string key = enumerator.Current.Key;

				string value = enumerator.Current.Value;

				// Pairs with an empty or null key or value are left out entirely, e.g. {b=2, a=1,
				// c=""} gives "a=1&b=2".
				if (!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value)) {
					strB.Append(key).Append("=").Append(value).Append("&");
				}
			} 
			// Removes the trailing "&". If no pair was appended, the result is empty.
			return strB.Length == 0 ? "" : strB.ToString().Substring(0, strB.Length-1);
		}

		/// <summary>
		/// 将参数解析为对象，参数格式:"key1=value1&key2=value&key3=value"
		/// </summary>
		/// <returns>The to dictionary.</returns>
		/// <param name="parameter">Parameter.</param>
		public static Dictionary<string, string> ParseToDictionary(string parameter){ 

			try{

				// Empty segments, such as the one from a trailing "&", are skipped below because
				// they contain no "=".
				string[] array = parameter.Split('&');

				Dictionary<string, string> dic = new Dictionary<string, string>();

				for (int i = 0; i <= array.Length - 1; i++)
				{
					string item = array[i];

					// Splits only at the first "=", so "a=1=2" gives key "a" with value "1=2".
					int index = item.IndexOf("=");

					if (index != -1)
					{
						string key = item.Substring(0, index);
						string value = item.Substring(index + 1, item.Length - index - 1);

						// A repeated key throws here, which the catch turns into a null result for
						// the whole string.
						dic.Add(key, value);
					}
				} 
				return dic;
			}catch(Exception){
				// Null input also ends here, so callers must handle a null result.
				return null;
			}
		} 
	}
}
