using UnityEngine;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;

using System.IO;

public class MTPersistentData : MonoBehaviour {
	string _filePath;
	Hashtable _data;
	public string fileName = "cookie";
	
	BinaryFormatter _formatter;
	
	void Awake(){
		if(fileName == null || fileName == string.Empty){
			throw new UnityException("File name not defined");
		}
		_formatter = new BinaryFormatter();		
		_filePath = Application.persistentDataPath+"/"+fileName;		
		FileStream fileStream = null;
		// A file that cannot be read as a Hashtable is replaced by an empty table in memory and
		// overwritten at the next save.
		if(File.Exists(_filePath)){
			fileStream = File.Open(_filePath, FileMode.Open);
			try{
				_data = (Hashtable)_formatter.Deserialize(fileStream);
			}
			catch(System.Exception){
				_data = new Hashtable();
			}
		}
		else{
			_data = new Hashtable();
			// The file is created on first run so that save() can open it with FileMode.Open.
			fileStream = File.Create(_filePath);
			_formatter.Serialize(fileStream, _data);
			
		}
		fileStream.Close();
	}
	
	void OnDestroy(){
		_data = null;
		_formatter = null;
	}
	
	/// <summary>
	/// With force false an existing key keeps its value and nothing is saved. Every change rewrites
	/// the whole table.
	/// </summary>
	public void SaveProperty(string key, object property, bool force = true){
		if(key == null){
			throw new UnityException("Property key is not defined");
		}

		if(_data.Contains(key)){
			if(force){
				_data.Remove(key);		
			}
			else{
				return;
			}
		}
		_data.Add(key, property);
		save();
	}
	
	public object GetProperty(string key){
		// A missing key and a stored null both return null.
		if(_data.Contains(key)){
			return _data[key];
		}
		return null;
	}
	
	public void DeleteProperty(string key){
		_data.Remove(key);
		save();
	}
	
	public void ClearProperties(){
		_data = new Hashtable();
		save();
	}
	
	void save(){
		FileStream fileStream = File.Open(_filePath, FileMode.Open);
		_formatter.Serialize(fileStream, _data);
		fileStream.Close();		
	}
}
