using UnityEngine;
using System.Collections.Generic;

public class RegFunctionObject{

	public RegFunctionObject()
	{
	}	
}

public class skill_range
{
	public bool _is_random = false;
	
	public List<skill_cell> _cells = new List<skill_cell>();
	
	/// <summary>
	/// A "random" string anywhere in the parameters sets the flag. Only nested functions named
	/// "cell" become cells, in their listed order. Other parameters are ignored.
	/// </summary>
	public skill_range(RegFunctionInfo info){
		
		foreach(object id in info.functionParam){		
						
			if( id.GetType() == typeof(string) && id.ToString().Equals("random")){
				_is_random = true;
			}
			
			if( id.GetType() == typeof(RegFunctionInfo) && 
					((RegFunctionInfo)id).functionName.Equals("cell")){
				
				RegFunctionInfo cell_info = (RegFunctionInfo)id;
				
				_cells.Add(new skill_cell(cell_info));
			}			
		}		
	}			
}

// skill cell
// ex) cell(-1,-3,4)
// '셀 좌표', '적용할 수치' 
public class skill_cell {
	
	public int _x = 0;
	
	public int _y = 0;
	
	public int _number = 0;
	
	/// <summary>
	/// Needs at least three boxed ints. cell(-1,-3,4) gives x -1, y -3, number 4. Another type
	/// throws InvalidCastException.
	/// </summary>
	public skill_cell(RegFunctionInfo info){
		
		_x = (int)info.functionParam[0];
		
		_y = (int)info.functionParam[1];
		
		// number
		_number = (int)info.functionParam[2];
	}
}


// skill parameter  
// ex) skill(range(cell(-1,-3,4),cell(0,-3,4),cell(1,-3,4)), hp)
// 스킬효과를 어떤 taget 에 걸것인지
// => skill(char(hp, 1), -1) : 내 캐릭터 체력 a를 b% 만큼 감소
public class skill_param {
	
	private int _intParam;
	
	/// <summary>
	/// Only an Int32 first parameter is stored. Anything else leaves param at 0.
	/// </summary>
	public skill_param(RegFunctionInfo info, string stringParam){
		
		if(info.functionParam[0].GetType() == typeof(System.Int32)){
			_intParam = (int)info.functionParam[0];	
		}
		else{	// character cotroll ,hp, ...
			
			if( info.functionParam[0].GetType() == typeof(string) &&
				info.functionParam[0].Equals("char_level")){
				
			}
		}		
	}
	
	public int param{
		
		get{ return _intParam; }
	}
}
