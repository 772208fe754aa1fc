/*
 * Spells an amount in Vietnamese words. NumerToText drops the sign and commas, pads the number to
 * twelve integer digits and two decimals, and walks it in three-character groups. ToText spells
 * each group from NumerText's digit words, Level adds the scale word, and the FormatString
 * overloads zero-pad using invariant formatting.
 */
using System;
using System.Globalization;
using System.Windows.Forms;

namespace GALRIVAN.Commons
{
public class TextNumber
{
	public TextNumber()
	{
	}
	public static string NumerToText(string number, string tienTe, string tienLe)
	{
		
		number = number.Replace("-", "");
		number = number.Replace(",", "");
		// E.g. "1234567" becomes "000001234567.00", giving groups 000, 001, 234, 567 and .00; the
		// trailing ".00" ends the loop, so a currency word is added only at the end.
		number = FormatString(number, 12,2);
		string str = "";
		int i = 0;
		while ( i<number.Length)
		{
			string group = number.Substring(i,3);
			if (group == ".00")
				break;
			string s = ToText(group , str );
			// The fractional group reuses the currency word and appends tienLe after its spelled
			// digits.
			if (group[0]=='.')
			{
				group = group.Substring(1, 2);
				s = tienTe + " " + ToText(group, str) + " " + tienLe;
			}
			if (s!="")
				str = (str + " " +s +" "+Level(i)).TrimEnd() ;
			i=i+3;
		}
		if (str.Length>0)
		{
			str = str.Trim();
			str = str[0].ToString().ToUpper() + str.Remove(0, 1);
			// Ends with "Một triệu hai trăm ba mươi bốn nghìn năm trăm sáu mươi bảy" plus tienTe
			// for 1234567.
			if (str.IndexOf (tienTe)<0)
				str=str+" "+tienTe ;
		}
		return str;
	}

	private static string Level(int i)
	{
		// Groups at positions 9 and 12 get no scale word.
		switch (i/3)
		{
			case 0: return "tỉ";
			case 1: return "triệu";
			case 2: return "nghìn";
			case 3: return "";
		}
		return "";
	}

	private static string ToText(string number, string s)
	{
		number = FormatString(number, 3);
		string[] array = new string[3];
		for (int i = 0; i < number.Length; i++)
			array[i] = NumerText(number[i]);
		if (array[0] == "" && array[1]=="" && array[2]=="")
			return "";
		else if (array[0] == "" && array[1] == "" && array[2] != "" )
		{
			if (s == "")
				return array[2];
			else
				return "lẻ " + array[2];
		}
		else if (array[0] == "" && array[1] != "" && array[2] == "")
		{
			if (array[1] == "một")
				return "mười" ;
			else
				return array[1] + " mươi";
		}
		else if (array[0] == "" && array[1] != "" && array[2] != "")
		{
			// Vietnamese spelling rules: five after a tens digit is "lăm", and one after a tens
			// digit other than ten is "mốt".
			if (array[2] == "năm")
				array[2] = "lăm";
			if (array[1] == "một")
			{
				return "mười " + array[2];
			}
			else
			{
				if (array[2] == "một")
					array[2] = "mốt";
				return array[1] + " mươi " + array[2];
			}
		}
		else if (array[0] != "" && array[1] == "" && array[2] == "")
		{
			return array[0] + " trăm";
		}
		else if (array[0] != "" && array[1] == "" && array[2] != "")
		{
			return array[0] + " trăm lẻ " + array[2];
		}
		else if (array[0] != "" && array[1] != "" && array[2] == "")
		{
			if (array[1] == "một")
				return array[0] + " trăm mười";
			else
				return array[0] + " trăm " + array[1] + " mươi";
		}
		else if (array[0] != "" && array[1] != "" && array[2] != "")
		{
			if (array[2] == "năm")
				array[2] = "lăm";
			if (array[1] == "một")
				return array[0] + " trăm mười " + array[2];
			else
			{
				if (array[2] == "một")
					array[2] = "mốt";
				return array[0]+" trăm "+array[1]+" mươi "+array[2] ;
			} 
		}
		return "";
	}

	private static string FormatString(string s, int length)
	{
		string strFormat = "";
		for (int i=0; i<length; i++)
			strFormat+="0"; 
		// Parsing reads '.' as the decimal point in every culture. Text that is not numeric throws
		// here and is not caught.
		return Double.Parse(s, CultureInfo.InvariantCulture).ToString(strFormat, CultureInfo.InvariantCulture);
	}

	private static string FormatString(string s, int length, int point)
	{
		string strFormat = "";
		int i=0;
		while (i<length)
		{	
			strFormat+="0";
			i++;
		}
		if (point > 0)
			strFormat+=".";
		i=0;
		while (i<point)
		{
			strFormat+="0";
			i++;
		}
		return Double.Parse(s, CultureInfo.InvariantCulture).ToString(strFormat, CultureInfo.InvariantCulture);
	}

	private static string NumerText(char number)
	{
		switch (number)
		{
			case '0':
				return "";
			case '1':
				return "một";
			case '2':
				return "hai";
			case '3':
				return "ba";
			case '4':
				return "bốn";
			case '5':
				return "năm";
			case '6':
				return "sáu";
			case '7':
				return "bảy";
			case '8':
				return "tám";
			case '9':
				return "chín";
		}
		return "";
	}

}
}
