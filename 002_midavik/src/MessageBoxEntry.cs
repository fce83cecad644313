/*
 * Holds the text and avatar of one message, with flags MessageBox reads for queueing and one-time
 * completion.
 */
using UnityEngine;

public class MessageBoxEntry {
	
	public string message;
	public Texture2D avatar;
	
	public bool isCompleted = false;
	public bool isNew = true;
	
	
	public MessageBoxEntry (string message, Texture2D avatar) {
		this.message = message;
		this.avatar = avatar;
	}
}
