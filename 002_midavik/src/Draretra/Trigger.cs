/*
 * Builds one trigger from a dictionary of string fields: name, description, type, an optional
 * once-only flag, area or door positions depending on type, and a list of TriggerAction objects.
 * The actions string is split on '<' into records. Each record is split on double backticks into
 * sections whose meaning depends on the action type. The matching TriggerAction subclass is built
 * with a sequential id. Callers then query the actions, collect avatar names from message actions,
 * or test door events through isTriggeredFromDoorAndState, which can return true at most once per
 * instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Draretra{
	public class Trigger : EventDispatcher
	{
		/*
		 * Class Represents one trigger which consists of its parameters and
		 * of its TriggerActions. TriggerActions creates actions we have to do when this trigger is triggered.
		 * */
		public const int TRIGGER_AREA = 0;
		/// <summary>
		/// For this type decodeTrigger reads door positions instead of an area.
		/// </summary>
		public const int TRIGGER_FACT = 1;
		public const int TRIGGER_TIME = 2;
		
		public const string EVENT_IS_TRIGGERED = "EVENT_IS_TRIGGERED";
		
		
		public int id;
		public string name;
		public string description;
		public int type;
		public float triggerTime;
		/// <summary>
		/// Read from trigger_is_triggered_once, where only "1" means true; defaults to true when
		/// the key is absent.
		/// </summary>
		public bool isTriggeredOnce;
		/// <summary>
		/// Set only by isTriggeredFromDoorAndState; once it is true, that method returns false.
		/// </summary>
		private bool _alreadyTriggered = false;
		
		/// <summary>
		/// Area cells as {x, y, level}; level is 0 without multileveling.
		/// </summary>
		public int[][] _area;
		private TriggerAction[] _triggerActions;
		
		/// <summary>
		/// Door cells as {x, y, level} for fact triggers; stays null for other types.
		/// </summary>
		public int[][] doorPosition = null;
		/// <summary>
		/// Never assigned after its declaration, so doors match only when currentState is false.
		/// </summary>
		private bool doorContext = false;

		public Trigger( Dictionary<string, string> trigger, bool pMutlilevelingEnabled)
		{
			_alreadyTriggered = false;
			decodeTrigger( trigger, pMutlilevelingEnabled);
		}
		
		/// <summary>
		/// Names come from every ActionMessage with withAvatar set, in action order; duplicates are
		/// kept.
		/// </summary>
		public List<string> getAvatarsToLoad()
		{
			List<string> result = new List<string>();
			List<string> avatars = new List<string>();
			
			foreach( TriggerAction action in _triggerActions)
			{
				if( action is ActionMessage && (action as ActionMessage).withAvatar )
				{
					avatars = (action as ActionMessage).avatarNames;
					foreach (string avtar_names in avatars) 
						result.Add(avtar_names);
				}
			}
			
			return result;
		}
		
		public TriggerAction getAction( int nr)
		{
			if( _triggerActions == null)
			{
				return null;
			}
			
			// An index past the end yields null instead of throwing; a negative nr still throws
			// from the array access.
			if( _triggerActions.Length <= nr)
			{
				return null;
			}
			
			return _triggerActions[nr];
		}
		
		public TriggerAction[] getActions()
		{
			return _triggerActions;
		}
		
		/// <summary>
		/// Filters by runtime type, so subclasses of T are included, and action order is preserved.
		/// </summary>
		public T[] getActions<T>() where T: TriggerAction
		{
			List<T> result = new List<T>();
			
			foreach( TriggerAction action in _triggerActions)
			{
				if( action is T)
				{
					result.Add( action as T);
				}
			}
			
			return result.ToArray();
		}
		
		/// <summary>
		/// A match needs all three coordinates equal and currentState equal to doorContext; the
		/// first match marks the trigger as used.
		/// </summary>
		public bool isTriggeredFromDoorAndState(int[] door, bool currentState){
			if(door == null || _alreadyTriggered)
				return false;
			
			if (doorPosition == null || door == null)
				return false;

			foreach( int[] doorPos in doorPosition){
				if (doorPos[0] == door[0] && door[1] == doorPos[1] && door[2] == doorPos[2] && currentState == doorContext){
						_alreadyTriggered = true;
						return true;
				}
			}
			
			return false;
		}
		
		private void decodeTrigger( Dictionary<string, string> trigger, bool pMultilevelingEnabled)
		{
			
			// trigger_name, trigger_desc, trigger_type and trigger_actions are required, and a
			// missing one throws KeyNotFoundException; position keys are read only for their type.
			name = decodeValidationField( trigger["trigger_name"]);
			description = decodeValidationField( trigger["trigger_desc"]);
			type = int.Parse( trigger["trigger_type"]);
			if (trigger.ContainsKey("trigger_is_triggered_once"))
				isTriggeredOnce = trigger["trigger_is_triggered_once"] == "1" ? true : false;
			else //default value before updating RSX
				isTriggeredOnce = true;	
			
			// TRIGGER_TIME and unknown types read no position data.
			switch( type)
			{
				case Trigger.TRIGGER_AREA:
				{
					setTriggerArea( trigger["triggers_position"], pMultilevelingEnabled);
					break;
				}
				case TRIGGER_FACT:
				{
					setTriggerDoor(trigger, pMultilevelingEnabled);
					break;
				}
			}
			
			setTriggerActions( trigger["trigger_actions"], pMultilevelingEnabled);
		}
		
		/// <summary>
		/// Without multileveling the positions are '&lt;'-separated pairs, so "3&lt;4&lt;5&lt;6"
		/// gives {3,4,0} and {5,6,0}.
		/// </summary>
		private void setTriggerDoor(Dictionary<string, string> decodeTrigger, bool pMultilevelingEnabled){
			string[] position = decodeTrigger["door_trigger_pos"].Split('<');
			
			List<int[]> param = new List<int[]>();
			
			if( !pMultilevelingEnabled)
			{
				// Without multileveling, entries are x<y pairs with level 0; a trailing incomplete pair
				// is dropped.
				for( int i = 0; i + 1 < position.Length; i+=2)
				{
					if( position[i].Length == 0)
					{
						continue;
					}
					
					param.Add( new int[]{int.Parse( position[i]), int.Parse( position[i+1]), 0});
				}
			}
			else
			{
				// Groups of three; a trailing partial group is ignored, so "3<4<1<5" gives only
				// {3,4,1}.
				for( int i = 0; i + 2 < position.Length; i+=3)
				{
					if( position[i].Length == 0)
					{
						continue;
					}
					
					param.Add( new int[]{int.Parse( position[i]), int.Parse( position[i+1]), int.Parse( position[i+2])});
				}
			}
			doorPosition =param.ToArray();
		}
		
		
		/// <summary>
		/// Records are separated by '&lt;'; each splits on "``" into sections: 0 header fields
		/// split on '&gt;', 1 fact camera positions, 2 end flag plus camera positions, 3 fact
		/// parameters, 4 blink positions, 5 GUI ids, 6 animation positions with an optional '*'
		/// part, 7 a raw reference string, 8 random flag and sound indices, 9 streamed sounds.
		/// Sections 1 and 2 are always read, and sections from 3 on are optional.
		/// </summary>
		private void setTriggerActions( string actionParam, bool pMultilevelingEnabled)
		{
			List<TriggerAction> allActions = new List<TriggerAction>();
			
			string[] actions = actionParam.Split('<');
			string[] properties;
			TriggerAction action;
			
			string actionName;
			int actionType;
			string actionDescription;
			string applyLink;
			List<string> avatarNames = new List<string>();
			List<int[]> setCamPosition=new List<int[]>();
			List<int> hideGui = new List<int>();
			string[] parts;
			string[] properties2;
			
			List<int[]> blinkPosition = null;
			string avatarNameEnd;
			int avatarTimeEnd = 0;
			
			// Advances only when a record produces an action, so ids stay contiguous.
			int triggerId = 0;
			int actionOperateFacts = 0;
			
			int _int1;
			int _int2;
			
			bool[] gateOperation = new bool[7];
			
			// factTriggerId and refID are not reset per record; they keep the last values a record
			// set.
			int factTriggerId = -1;
			string refID = string.Empty; 
			
			List<int[]> blinkTriggerPosition;
			List<int[]> animationsPostion;
			int i;
			string[] animActions;
			string animPart;
			bool endsScript;
			
			List<int> sounds = null;
			List<float> delays = null;
			List<string> urls = null;
			int globalFlags = 0;
			
			foreach( string action1 in actions)
			{
				gateOperation = new bool[7]; 
				action = null;
				
				// Records under two characters, such as the empty piece after a trailing '<', are
				// skipped.
				if( action1.Length < 2)
				{
					continue;
				}
				
				parts = action1.Split(new string[]{"``"}, StringSplitOptions.None);
				properties = parts[0].Split('>');
				
				// Fewer than 4 fields skips the action; the avatar field at index 4 is optional.
				if( properties.Length < 4)
				{
					continue;
				}
				
				actionName = decodeValidationField( properties[0]);
				actionType = int.Parse( properties[1]);
				actionDescription = decodeValidationField( properties[2]);
				applyLink = decodeValidationField( properties[3]);
				// Comma list of avatar names; "a,b," becomes [a, b] after the empty trailing entry
				// is removed below.
				avatarNames = properties.Length > 4 ? new List<string>( decodeValidationField( properties[4]).Split(',')) : new List<string>();
				
				if( avatarNames.Count > 0 && avatarNames[avatarNames.Count -1].Length == 0)
				{
					avatarNames.RemoveAt( avatarNames.Count -1);
				}
				
				if( properties.Length > 5)
				{
					avatarNameEnd = decodeValidationField( properties[5]);
				}
				else
				{
					avatarNameEnd = string.Empty;
				}

				int tmp;
				// The end time is optional; when it is missing or not numeric, it is 0.
				if( properties.Length > 6 && int.TryParse( properties[6], out tmp))
				{
					avatarTimeEnd = tmp;
				}
				else
				{
					avatarTimeEnd = 0;
				}
				
				properties2 = parts[1].Split('>');
				setCamPosition = new List<int[]>();
				
				if( !pMultilevelingEnabled)
				{
					// Pairs of x>y with level 0; an empty x or an unpaired last value is skipped.
					for( int i1 = 0; i1 < properties2.Length; i1 +=2)
					{
						if( properties2[i1].Length == 0 || i1+1 >= properties2.Length)
						{
							continue;
						}
						
						setCamPosition.Add( new int[]{int.Parse( properties2[i1]), int.Parse( properties2[i1+1]), 0});
					}
				}
				else
				{
					// The level falls back to 0 when it does not parse, while x and y must parse.
					int tmpLeveling = 0;
					for( int i1 = 0; i1 < properties2.Length; i1 +=3)
					{
						if( properties2[i1].Length == 0 || i1+1 >= properties2.Length || i1+2 >= properties2.Length)
						{
							continue;
						}
						else if( !int.TryParse( properties2[i1+2], out tmpLeveling))
						{
							tmpLeveling = 0;
						}
						
						setCamPosition.Add( new int[]{int.Parse( properties2[i1]), int.Parse( properties2[i1+1]), tmpLeveling});
					}
				}
				
				properties2 = parts[2].Split('>');
				
				
				
				
				
				// The script ends unless the first field of section 2 parses as exactly 0, so "0"
				// gives false and "1", "" or "x" give true.
				endsScript = (properties2.Length > 0 && int.TryParse(properties2[0],out _int1) && _int1 == 0) ? 
								false:
								true;
				
				blinkTriggerPosition =  new List<int[]>();
				
				// For camera actions the fields after the first are positions, parsed as floats
				// and truncated toward zero, so "3.7" becomes 3.
				if( actionType == 2)
				{
					if( !pMultilevelingEnabled)
					{
						for (int i1 = 1; i1 < properties2.Length - 1; i1 += 2) {
							blinkTriggerPosition.Add (new int[] {(int)(float.Parse (properties2 [i1])), (int)(float.Parse (properties2 [i1 + 1])), 0});
						}
					}
					else
					{
						for (int i1 = 1; i1 < properties2.Length - 1; i1 += 3) {
							blinkTriggerPosition.Add (new int[] {(int)(float.Parse (properties2 [i1])), (int)(float.Parse (properties2 [i1 + 1])), int.Parse(properties2[i1+2])});
						}
					}
				}
				
				//read parameters for fact
				if(parts.Length > 3){
					properties2 = parts[3].Split('>');
					// Mode 0 is a plain fact, 1 is a gate operation needing a target id and four
					// flags, and 2 is a reference id. Flags are true only for "1", and flags 4 to
					// 6 default to false when absent.
					actionOperateFacts = int.Parse(properties2[0]);
					if(actionOperateFacts == 1){
						factTriggerId = int.Parse(properties2[1]);
						gateOperation[0] = properties2[2]=="1" ? true : false;
						gateOperation[1] = properties2[3]=="1" ? true : false;
						gateOperation[2] = properties2[4]=="1" ? true : false;
						gateOperation[3] = properties2[5]=="1" ? true : false;
						if(properties2.Length > 6)
							gateOperation[4] = properties2[6]=="1" ? true : false;
						else
							gateOperation[4] = false;
						if(properties2.Length > 7 && properties2[7].Length != 0)
							gateOperation[5] = properties2[7]=="1" ? true : false;
						else
							gateOperation[5] = false;
						if(properties2.Length > 8)
							gateOperation[6] = properties2[8]=="1" ? true : false;
						else
							gateOperation[6] = false;
					}else if(actionOperateFacts ==2){
						refID = properties2[1];
					}
				}else{
					// With no section 3, the record is treated as a plain fact.
					actionOperateFacts = 0;
				}
				
				
				//read parameters for blinking
				if(parts.Length > 4){
					properties2 = parts[4].Split('>');
					
					if( properties2.Length > 0)
					{
						blinkPosition = new List<int[]>();
						
						if( !pMultilevelingEnabled)
						{
							for( int i1 = 0; i1 < properties2.Length; i1 += 2)
							{
								// Reading stops at the first incomplete or non-numeric pair.
								if( i1+1 >= properties2.Length || !int.TryParse( properties2[i1], out _int1) || !int.TryParse( properties2[i1+1], out _int2))
								{break;}
								
								blinkPosition.Add( new int[]{ _int1, _int2, 0});
							}
						}
						else
						{
							for( int i1 = 0; i1 < properties2.Length; i1 += 3)
							{
								// Reading stops at an incomplete triple, and every value must
								// parse.
								if( i1+1 >= properties2.Length || i1+2 >= properties2.Length)
								{
									break;
								}
								
								blinkPosition.Add( new int[]{ int.Parse( properties2[i1]), int.Parse( properties2[i1+1]), int.Parse( properties2[i1+2])});
							}
						}
					}
				}
				else
				{
					blinkPosition = new List<int[]>();
				}
				
				if( parts.Length > 5)
				{
					properties2 = parts[5].Split('>');
					hideGui = new List<int>();
					
					foreach( string aProperty in properties2)
					{
						// Empty or non-numeric ids are skipped; i serves only as the parse target.
						if( aProperty.Length == 0 || !int.TryParse(aProperty, out i))
						{
							continue;
						}
						
						hideGui.Add( i);
					}
				}
				else
				{
					hideGui = new List<int>();
				}
				
				animationsPostion =  new List<int[]>();
				List<int[]> animals = new List<int[]>();
				if (parts.Length > 6)
				{
					// Section 6 holds positions, optionally followed by '*' and a '#'-separated
					// animal list whose first chunk acts as a mode.
					animActions = parts[6].Split('*');
					string[] chunks = null;
					string[] improve = null;
					
					if (animActions.Length > 1 && animActions[1].Length > 0)
					{
						improve = animActions[1].Split('>');
						chunks = improve[0].Split('#');
					}
					
					properties2 = animActions[0].Split('>');
					// The normal position list is read unless the '*' part has at least two '#'
					// chunks, a non-empty second chunk, and a first chunk of "0".
					if(improve == null || chunks.Length < 2 || chunks[1].Length == 0 || chunks[0] != 0.ToString())
					{
						if (!pMultilevelingEnabled)
						{
							for (int i1 = 0; i1 < properties2.Length; i1 += 2)
							{
								if (i1+1 == properties2.Length || properties2[i1+1].Length == 0 )
								{
									break;
								}
								animationsPostion.Add( new int[] { int.Parse( properties2[i1]), int.Parse(properties2[i1 + 1]),0});
							}
						}
						else 
						{
							for (int i1 = 0; i1 < properties2.Length; i1 += 3)
							{
								if (i1 + 1 == properties2.Length || properties2[i1 + 1].Length == 0 || properties2.Length <= i1+2)
								{
									break;
								}
								animationsPostion.Add( new int[] { int.Parse( properties2[i1]), int.Parse(properties2[i1 + 1]),int.Parse(properties2[i1 + 2])});
							}
						}
					}
					else
					{
						
						// The break after the first add limits this branch to one position.
						for (int i1 = 0; i1 < properties2.Length; i1 += 3)
						{
							if (i1 + 1 == properties2.Length || properties2[i1 + 1].Length == 0)
							{
								break;
							}
							
							animationsPostion.Add( new int[] { int.Parse( properties2[i1]), int.Parse(properties2[i1 + 1]), pMultilevelingEnabled ? int.Parse(properties2[i1 + 2]) : 0});
							
							break;
						}
						// Animals are triples starting at chunk 1, so "0#5#6#1" gives {5,6,1}.
						for (int i1 = 1; i1 < chunks.Length; i1 += 3)
						{
							if (i1 + 1 == chunks.Length || chunks[i1 + 1].Length == 0)
							{
								break;
							}
							animals.Add( new int[] { int.Parse( chunks[i1]), int.Parse(chunks[i1 + 1]),int.Parse(chunks[i1 + 2])});
						}	
						properties2 = animActions [1].Split ('>');
					}
				}
				
				if( parts.Length > 7)
				{
					// Section 7 passes through unparsed as the reference for scriptable-trigger
					// and map-change actions.
					animPart = parts[7];
				}
				else
				{
					animPart = string.Empty;
				}
				List<int> addBetter = new List<int>();
				bool rndTrigger = false;
				
				if( parts.Length > 8)
				{
					properties2 = parts[8].Split('>');
				
					if( properties2.Length > 0)
					{
						// Only "1" enables the flag; numeric fields after it become sound indices
						// and others are dropped.
						rndTrigger = (properties2[0]=="1") ? true : false;
						for(int i1 = 1; i1 < properties2.Length; i1++){
							int tmp1;
							if(int.TryParse(properties2[i1], out tmp1))
							{
								addBetter.Add(tmp1);
							}
		
						}
					}
				}
				
				if(parts.Length > 9){
					string[] helper = null;
					string[] addingBetter = parts[9].Split(',');
					properties2 = addingBetter[0].Split('*');
					sounds = new List<int>();
					urls = new List<string>();
					delays = new List<float>();
				
					// The flags default to 0 when absent or not numeric; element 0 of the unpacked
					// flags chooses shuffled order.
					if(addingBetter.Length < 2 || addingBetter[1].Length == 0 || !int.TryParse(addingBetter[1], out globalFlags))
						globalFlags =0;

					int _delaySounds;
					float _delay;
					
					bool rnd = PropertiesController.intToByteArray(globalFlags)[0];
					
					if(!rnd){
						for(int i1 = 0; i1 < properties2.Length; i1++){
							// Each entry is url>count>delay, URL-unescaped; entries with fewer
							// than three fields are dropped, a bad count becomes 1 and a bad delay
							// becomes -1.
							helper = properties2[i1].Split('>');
							if(helper.Length < 3)
							{continue;}; 
							urls.Add(WWW.UnEscapeURL(helper [0]));
							if (!int.TryParse(WWW.UnEscapeURL(helper [1]), out _delaySounds))
								_delaySounds =1;
							sounds.Add(_delaySounds);
							if (!float.TryParse(WWW.UnEscapeURL(helper [2]), out _delay))
								_delay =-1;
							delays.Add(_delay);
						}
					}else{
						
						int rndIndex = 0;
						List<string> tmpProp = new List<string>(properties2);
						
						// Picks entries in random order without repeats by removing each one after
						// use.
						while(tmpProp.Count > 0){
							rndIndex = UnityEngine.Random.Range(0, tmpProp.Count);
							helper = tmpProp[rndIndex].Split('>');
							if(helper.Length < 3)
							{
								tmpProp.RemoveAt(rndIndex);
								continue;
							}																
					
							urls.Add(WWW.UnEscapeURL(helper [0]));
							if (!int.TryParse(WWW.UnEscapeURL(helper [1]), out _delaySounds))
								_delaySounds =1;
							sounds.Add(_delaySounds);
							if (!float.TryParse(WWW.UnEscapeURL(helper [2]), out _delay))
								_delay =-1;
							delays.Add(_delay);
							tmpProp.RemoveAt(rndIndex);
						}
					}
				}
				
				// Types without a case leave action null, so the record is skipped without using
				// an id.
				switch( actionType)
				{
					case 9:{
						action = new ActionRunScriptableTrigger( triggerId, actionName, actionType, actionDescription, animPart);
						break;
					}
					case 2:{
						action = new ActionCamera( triggerId, actionName, actionType, actionDescription, blinkTriggerPosition.ToArray());
						break;
					}
					case 0:
					{
						// Type 0 passes no avatar names; type 1 also passes the avatars, the end
						// avatar and the animals.
						action = new ActionMessage(triggerId, actionName, actionType, actionDescription, applyLink, avatarTimeEnd ,animationsPostion.ToArray());
						break;
					}
					case 1:
					{
						action = new ActionMessage(triggerId, actionName, actionType, actionDescription, applyLink, avatarNames, avatarNameEnd, avatarTimeEnd ,animationsPostion.ToArray(), animals);
						break;
					}
					case 3:
					{
						// The fact mode from section 3 picks the constructor: camera positions, a
						// gate operation, or a reference id.
						if(actionOperateFacts == 0)
							action = new ActionFact( triggerId, actionName, actionType, actionDescription, setCamPosition.ToArray(), endsScript);
						else if(actionOperateFacts == 1)
							action = new ActionFact( triggerId, actionName, actionType, actionDescription, factTriggerId, gateOperation);
						else
							action = new ActionFact( triggerId, actionName, actionType, actionDescription, refID);
						break;
					}
					case 4:
					{
						action = new ActionBlinking( triggerId, actionName, actionType, actionDescription, blinkPosition.ToArray());
						break;
					}
					case 5:
					{
						action = new ActionBlinkingGUI( triggerId, actionName, actionType, actionDescription, hideGui.ToArray());
						break;
					}
					case 6:
					{
						action = new ActionChangeMap( triggerId, actionName, actionType, actionDescription, animPart);
						break;
					}
					case 7:
					{
						action = new ActionSounds( triggerId, actionName, actionType, actionDescription, addBetter.ToArray(), rndTrigger);
						break;
					}
					case 8:
					{
						action = new ActionStreamSounds( triggerId, actionName, actionType, actionDescription, urls.ToArray(), sounds.ToArray(), delays.ToArray(), globalFlags);
						break;
					}
				}
				
				if( action == null)
				{
					continue;
				}
				
				allActions.Add( action);
				triggerId ++;
			}
			
			_triggerActions = allActions.ToArray();
			
		}
		
		private void setTriggerArea( string decodeArea, bool pMultilevelingEnabled)
		{
			List<int[]> area = new List<int[]>();
			// Cells are '>'-separated as x,y or x,y,level; without multileveling, "2.9,3>4,5,1"
			// gives {2,3,0} and {4,5,0}.
			string[] properties = decodeArea.Split('>');
			string[] properties2;
			int lPosition = 0;
			
			foreach( string property in properties)
			{
				properties2 = property.Split(',');
				
				// Entries with fewer than two comma fields, such as an empty trailing one, are
				// skipped.
				if( properties2.Length < 2)
				{
					continue;
				}
				
				if(!pMultilevelingEnabled)
					area.Add( new int[]{(int)(float.Parse( properties2[0])), (int)(float.Parse( properties2[1])), 0});
				else{
					if(!int.TryParse(properties2[2], out lPosition))
						lPosition = 0;

					area.Add( new int[]{(int)(float.Parse( properties2[0])), (int)(float.Parse( properties2[1])), lPosition});
				}
			}
			
			_area = area.ToArray();
		}
		
		/// <summary>
		/// Escape sequences are mapped to ':', '|', '&lt;', '&gt;', '.', ';' and newline before
		/// every leftover backslash, backtick and slash is removed. The order matters, because
		/// stripping first would destroy the sequences; no literal slash, backslash or backtick
		/// survives decoding.
		/// </summary>
		public static string decodeValidationField(string toDecode)
		{
			toDecode = toDecode.Replace("/\\/", ":");
			toDecode = toDecode.Replace("\\/\\", "|");
			toDecode = toDecode.Replace("/`\\/", "<");
			toDecode = toDecode.Replace("\\`/\\", ">");
			toDecode = toDecode.Replace("/\\`/", ".");
			toDecode = toDecode.Replace("/`\\`/", ";"); 
			toDecode = toDecode.Replace("!`!`!", "\n");
			
			toDecode = toDecode.Replace("\\", string.Empty);
			toDecode = toDecode.Replace("`", string.Empty);
			toDecode = toDecode.Replace("/", string.Empty); // really important
			
			return toDecode;
		}
	}
}
