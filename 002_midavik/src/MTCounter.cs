/*
 * Animates a TextMesh number toward a target value by a fixed step each frame, formatting it with
 * comma separators.
 */
using UnityEngine;

public class MTCounter : MonoBehaviour {
	public TextMesh currentText;
	
	private int _currentValue;
	private int _destinationValue;
	private int _valueToAdd;
	private int _offset = 1;
	
	public int countingTime = 2000;
	
	void Awake(){
		if(currentText == null){
			currentText = gameObject.GetComponent<TextMesh>();
		}
	}
	
	void Update () {
		if(currentText != null && _valueToAdd != 0){
			if(_destinationValue > _currentValue){
				_valueToAdd -= _offset;
				// The last step is cut to what remains: with 3 left and a step of 5, the step
				// becomes 3 and counting stops.
				if(_valueToAdd < 0){
					_offset = _valueToAdd + _offset;
					_valueToAdd = 0;
				}
				_currentValue += _offset;
			}
			else{
				_valueToAdd += _offset;
				if(_valueToAdd > 0){
					_offset = _offset - _valueToAdd;
					_valueToAdd = 0;					
				}
				_currentValue -= _offset;
			}
			
			currentText.text = ConversionUtils.addSeparateCharToValue(_currentValue, ",");			
		}
	}
	
	public void Refresh(int currentValue, int valueToAdd){
		if(_valueToAdd == 0){
			currentText.text = ConversionUtils.addSeparateCharToValue(currentValue, ",");			
		}
		_valueToAdd += valueToAdd;			
		_destinationValue = currentValue;
		_currentValue = -1 * _valueToAdd + currentValue;
		// The step spreads the change over about 30 frames per second of countingTime. For
		// example, Refresh(1000, 300) with 2000 ms starts at 700 with a step of 300 / 60 = 5 and
		// reaches 1000 after 60 frames. A call during a count adds to the amount still remaining.
		_offset = Mathf.Abs(_valueToAdd) / (30 * countingTime / 1000);			
		_offset = Mathf.Max(1, _offset);
	}
}
