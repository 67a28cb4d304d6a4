/*
 * Parses call-style text such as Add(1,Mul(2,3)) into a tree of RegFunctionInfo nodes.
 * ParseMultiLine splits on semicolons; ParseOneLine strips spaces, takes the text before the outer
 * parentheses as the name, splits the inside on top-level commas and parses each argument
 * recursively into a nested node, int, float or string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 正则表达式处理
/// </summary>
public class XCRegFunction
{
	#region Member Functions
	public XCRegFunction()
	{
	}

	public static List<RegFunctionInfo> ParseMultiLine(string input)
	{
		List<RegFunctionInfo> retList = new List<RegFunctionInfo>();

		// Every non-blank piece must be a call; a bare literal returns a non-RegFunctionInfo and
		// the cast throws InvalidCastException.
		string[] arrLine = input.Split(';');
		for(int i = 0; i < arrLine.Length; ++i)
		{
			if (string.IsNullOrEmpty(arrLine[i].Trim())) continue;
			retList.Add((RegFunctionInfo)ParseOneLine(arrLine[i]));
		}

		return retList;
	}

	// 몇가지 유형의 입력 분석 기능 제공
	public static object ParseOneLine(string input)
	{
		if (string.IsNullOrEmpty(input)) return string.Empty;

		// Spaces inside quoted literals are removed too, so "a b" becomes ab.
		input = input.Replace(" ", string.Empty);
		input = input.Replace(";", string.Empty);

		RegFunctionInfo valueList = new RegFunctionInfo();
		int nBeacket = 0;
		bool isFunc = false;
		bool isStringType = false;
		int nStart = 0;
		int nEnd = input.Length - 1;
		
		// 括弧
		for(int i = 0; i < input.Length; i++)
		{
			char cItem = input[i];
			
			// 필드 확인
			if(i == 0)
			{
				// literal 문자 유형
				if (cItem == '\"')
				{
					isStringType = true;
					break;
				}
			}
			// 함수입니다
			else if (cItem == '(')
			{
				nBeacket++;
				isFunc = true;
				if (nBeacket == 1)
				{
					// For Add(1,Mul(2,3)), nStart is 3, the first opening bracket.
					nStart = i;
				}
			}
			else if (cItem == ')')
			{
				nBeacket--;
				if (nBeacket == 0)
				{
					// nEnd becomes 14, the bracket closing depth back to 0, giving strParam
					// 1,Mul(2,3).
					nEnd = i;
				}
			}
		}

		if (isFunc)
		{
			string strParam = input.Substring(nStart + 1, nEnd - nStart - 1);

			valueList.functionName = input.Substring(0,nStart);
			// 매개 변수를 분리
			if(!string.IsNullOrEmpty(strParam))
			{
				List<string> arrParam = new List<string>();
				
				nStart = 0; nEnd = 0; nBeacket = 0;
				foreach(char item in strParam)
				{
					if (item == '(') 
					{
						nBeacket++;
					}
					else if (item == ')') 
					{
						nBeacket--;
					}
					
					if(item == ',')
					{
						if (nBeacket == 0)
						{
							// A comma inside nested brackets is skipped, so 1,Mul(2,3) splits into
							// 1 and Mul(2,3).
							arrParam.Add(strParam.Substring(nStart, nEnd-nStart));
							nStart = nEnd + 1;
						}
					}
					else if (nEnd == strParam.Length - 1) // 끝 표시
					{
						// The last character closes the final argument; a trailing comma yields no
						// empty argument.
						if (nBeacket == 0)
						{
							arrParam.Add(strParam.Substring(nStart, nEnd-nStart + 1));
							nStart = nEnd + 1;
						}
					}
					nEnd++;
				}

				for(int i = 0; i < arrParam.Count; ++i)
				{
					valueList.functionParam.Add(ParseOneLine(arrParam[i]));
				}
			}
		}
		else
		{
			float valuef = 0;
			int valuei = 0;
			
			if (isStringType) 
			{
				return input.Replace("\"", string.Empty);
			}
			else if (Int32.TryParse(input, out valuei))
			{
				return valuei;
			}
			else if (float.TryParse(input, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out valuef))
			{
				return valuef;
			}
			// Unparseable text yields the quoted string "error" rather than throwing.
			return "\"error\"";
		}
		
		return valueList;
	}
	#endregion
}

public class RegFunctionInfo
{
	public string functionName;
	public List<object> functionParam = new List<object>();

	public RegFunctionInfo()
	{}

	/// <summary>
	/// Prints nested calls in brackets, e.g. [Add:1,[Mul:2,3]].
	/// </summary>
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		sb.Append("[").Append(this.functionName).Append(":");

		for(int i = 0; i < this.functionParam.Count; ++i)
		{
			sb.Append(this.functionParam[i].ToString());
			if (i != this.functionParam.Count-1)
				sb.Append(",");
		}

		sb.Append("]");
		return sb.ToString();
	}
}
