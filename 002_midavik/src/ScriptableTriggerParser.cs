/*
 * Converts trigger entities to and from text. Each entity ends with ":", and its ten fields are
 * split by "|". decode groups entities by refID, and the two message fields are escaped so that
 * they cannot contain either separator.
 */
using System.Collections.Generic;
public class ScriptableTriggerParser
{ 
	/// <summary>
	/// Read from field 2. createCondition falls back to DESTROY_OBJECTS for unknown values.
	/// </summary>
	public enum ConditionType
	{
		DESTROY_OBJECTS,
	}
	
	/// <summary>
	/// Read from field 6. createOnComplete falls back to a deactivate action for unknown values.
	/// </summary>
	public enum OnCompleteType
	{
		ACTIVATE,
		DEACTIVATE,
	}
	
	private const string _ENTITY_SEPARATOR = ":"; 
	private const string _FIELD_SEPARATOR = "|"; 
	 
	private ScriptableTriggerParser()
	{ 
	}
	 
	public static Dictionary<int,List<ScriptableTriggerEntity>> decode(string pData)
	{  
		// RemoveEmptyEntries drops the empty piece after the trailing ":" that encode writes, so
		// "a:b:" yields two entities.
		string[] lLines = pData.Split(new string[] { _ENTITY_SEPARATOR }, System.StringSplitOptions.RemoveEmptyEntries);
		string lLine = string.Empty ;
		string[] lEntity = null;
		ScriptableTriggerEntity lEntityStored = null;
		Dictionary<int,List<ScriptableTriggerEntity>> lResult = new Dictionary<int, List<ScriptableTriggerEntity>>();
		for(int i=0; i<lLines.Length; ++i)
		{ 
			lLine = lLines[i];
			// Indexes 0–9 are read below. A line with fewer than ten fields throws
			// IndexOutOfRangeException.
			lEntity = lLine.Split(new string[] { _FIELD_SEPARATOR }, System.StringSplitOptions.None);
			lEntityStored = new ScriptableTriggerEntity(0, 0);
			// Field order: entityID, refID, condition type, condition refID, maxCount, icon,
			// completion type, action refID, message 0, message 1.
			parseInt(lEntity[0], ref lEntityStored.entityID);
			parseInt(lEntity[1], ref lEntityStored.refID);
			
			int lConditionType = 0;
			parseInt(lEntity[2], ref lConditionType);
			// The condition is created first so its refID and maxCount can be written through ref
			// into its public fields.
			lEntityStored.setCondition(createCondition((ConditionType)lConditionType));
			parseInt(lEntity[3], ref lEntityStored.getCondition().refID);
			parseInt(lEntity[4], ref lEntityStored.getCondition().maxCount);
			// The icon is stored as read, without unescaping.
			lEntityStored.setIcon(lEntity[5]);
			
			int lOnCompleteType = 0;
			parseInt(lEntity[6], ref lOnCompleteType);
			lEntityStored.setActionOnComplete(createOnComplete((OnCompleteType)lOnCompleteType));
			parseInt(lEntity[7], ref lEntityStored.getActionOnComplete().refID);
			lEntityStored.setMessage(0,decodeValidation(lEntity[8]));
			lEntityStored.setMessage(1,decodeValidation(lEntity[9]));
			
			// Entities sharing a refID collect in one list, in input order.
			if(!lResult.ContainsKey(lEntityStored.refID))
				lResult.Add(lEntityStored.refID, new List<ScriptableTriggerEntity>());
			lResult[lEntityStored.refID].Add(lEntityStored);
			
		}
		
		return lResult;
	}
	
	private static string validateAndEncode(string toEncode)
	{ 
		toEncode = toEncode.Replace("\\",string.Empty);
		toEncode = toEncode.Replace("`", string.Empty);
		toEncode = toEncode.Replace("/", string.Empty);
		toEncode = toEncode.Replace(":","/\\/");
		toEncode = toEncode.Replace("|","\\/\\");
		toEncode = toEncode.Replace("<","/`\\/");
		toEncode = toEncode.Replace(">","\\`/\\");
		toEncode = toEncode.Replace(".","/\\`/");
		toEncode = toEncode.Replace(";","/`\\`/");
		toEncode = toEncode.Replace("\n","!`!`!");
		return toEncode;
	}
	
	private static string decodeValidation(string toDecode)
	{
		toDecode = toDecode.Replace("/\\/",":");
		toDecode = toDecode.Replace("\\/\\","|");
		toDecode = toDecode.Replace("/`\\/","<");
		toDecode = toDecode.Replace("\\`/\\",">");
		toDecode = toDecode.Replace("/\\`/",".");
		toDecode = toDecode.Replace("/`\\`/",";");
		toDecode = toDecode.Replace("!`!`!","\n");
		toDecode = toDecode.Replace("\\",string.Empty);
		toDecode = toDecode.Replace("`",string.Empty);
		toDecode = toDecode.Replace("/",string.Empty);
		return toDecode;
	}
	
	private static BaseScriptableTriggerAction createOnComplete(OnCompleteType pType)
	{
		switch(pType)
		{
		case OnCompleteType.ACTIVATE: return new ActivateScriptableTriggerAction(0);
		case OnCompleteType.DEACTIVATE: return new DeactivateScriptableTriggerAction(0);
		}
		// Completion types with no case fall back to a deactivate action.
		return new DeactivateScriptableTriggerAction(0);
	} 
	
	private static BaseScriptableTriggerCondition createCondition(ConditionType pType)
	{
		switch(pType)
		{
		case ConditionType.DESTROY_OBJECTS: return new DestroyObjectScriptableTriggerCondition(0, 0);
		}
		// Every condition type yields a destroy-objects condition, with refID and maxCount filled
		// in later by decode.
		return new DestroyObjectScriptableTriggerCondition(0, 0);
	} 
	
	
	
	private static void parseInt(string pString, ref int pVariable, int pDefaultValue = 0)
	{
		int lTmpParser= 0;
		if(int.TryParse(pString, out lTmpParser))
		{
			pVariable = lTmpParser;
		}else pVariable = pDefaultValue;
	}
	
	public static string encode(Dictionary<int,ScriptableTriggerEntity> pData)
	{
		Dictionary<int,ScriptableTriggerEntity>.KeyCollection lKeys=pData.Keys;
		ScriptableTriggerEntity lEntity = null;
		string lData = string.Empty;
		foreach(int x in lKeys)
		{ 
			lEntity = pData[x];
			lData += lEntity.entityID.ToString();
			
			lData += _FIELD_SEPARATOR;
			lData += lEntity.refID.ToString();
			lData += _FIELD_SEPARATOR;
			
			lData += lEntity.getCondition().conditionType.ToString();
			lData += _FIELD_SEPARATOR;
			lData += lEntity.getCondition().refID.ToString();
			lData += _FIELD_SEPARATOR;
			lData += lEntity.getCondition().maxCount.ToString();
			lData += _FIELD_SEPARATOR;
			
			lData += lEntity.getIcon();
			lData += _FIELD_SEPARATOR;
			
			// Written as its integer value, which is the form decode reads back in field 6.
			lData += ((int)lEntity.getActionOnComplete().onCompleteType).ToString(); 
			lData += _FIELD_SEPARATOR;
			lData += lEntity.getActionOnComplete().refID.ToString();
			lData += _FIELD_SEPARATOR;
			lData += validateAndEncode(lEntity.getMessage(0));
			lData += _FIELD_SEPARATOR;
			lData += validateAndEncode(lEntity.getMessage(1));
			lData += _ENTITY_SEPARATOR;
		}
		return lData;
	}
	
	
}
