/*
 * Imports game data from the server's exports endpoint into the local SQLite store as a task.
 * Execute posts the encrypted request carrying the last import timestamp. OnRequestFinished checks
 * the signature and parses the JSON. The proccessJson coroutine then writes configurations, device
 * settings, sectors, maps, items and achievements before saving the new timestamp. Every path,
 * including network and signature failures, ends in StopTask, which raises complete and removes
 * the component.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using JsonFx;
using JsonFx.Json;
using midavik;
using BestHTTP;


namespace midavik
{
    public class RemoteUpdate : MonoBehaviour, ITask
    {
        private bool _isConnected ;
        public RemoteUpdate()
        {
            _isConnected = true;
        }
        public event OnTaskDelegate complete;
        public event OnTaskDelegate fail;
        public void Execute()
        {
            if (!_isConnected)
            {
                StartCoroutine(StopTask());
                return;
            }
            
            // The version flag is written before the light-version check below reads it back.
            SQLite.Instance.Configs.update(Encryptor.VERSION_INFO_KEY, Encryptor.FULL_VERSION);
            
            // Do not update in light versions 
            if (SQLite.Instance.Configs.getByKey(Encryptor.VERSION_INFO_KEY, Encryptor.LIGHT_VERSION).value == Encryptor.LIGHT_VERSION)
            {
                StartCoroutine(StopTask());
                return;
            }

            // Empty on the first run; after that it holds the globals.timestamp stored by the last
            // successful import.
            string import_stamp = SQLite.Instance.Configs.getByKey("import.timestamp", string.Empty).value;


            Dictionary<string, object> _params = new Dictionary<string, object>();
            _params.Add("timestamp", import_stamp);
            _params.Add("instance_id", UnityEngine.SystemInfo.deviceUniqueIdentifier);
            _params.Add("version", Garravel.VersionInfo.GetDefaultVersionInfo().version);
            _params.Add("platform", "android");

            Uri url = new Uri(Encryptor.PROTOCOLL + Encryptor.REMOTE_DOMAIN + "exports");

            var request = new HTTPRequest(url, HTTPMethods.Post, new Action<HTTPRequest, HTTPResponse>(OnRequestFinished));
            // Unlike the player requests, this one sends an empty password.
            request.Credentials = new BestHTTP.Authentication.Credentials(Encryptor.REMOTE_ACCESS, string.Empty);
            request.AddField("encrypted", Encryptor.Encrypt(JsonWriter.Serialize(_params)));
            // Caching is off, so each run fetches a fresh export.
            request.DisableCache = true;
            request.Send();  

        }
        private void OnRequestFinished(HTTPRequest request, HTTPResponse response)
        {
            if (response == null)
            {
                StartCoroutine(StopTask());
                return;
            }

            Dictionary<string, object> json = null;

            // Missing headers, a failed signature, malformed Base64 in the signature and
            // unparsable JSON all throw inside this try, ending the task without touching the
            // database.
            try
            {
                if ((response.HasHeader("x-signature") == false || response.HasHeader("x-signature-timestamp") == false))
                {
                    throw new Exception("missing signature");
                }
                string signature = response.GetFirstHeaderValue("x-signature");
                string timestamp = response.GetFirstHeaderValue("x-signature-timestamp");


                if (!Encryptor.Verify(timestamp + response.DataAsText, signature))
                {
                    throw new Exception("invalid signature");
                }

                json = JsonReader.Deserialize<Dictionary<string, object>>(response.DataAsText);

            }
            catch (Exception)
            {
                StartCoroutine(StopTask());
                return;
            }

            StartCoroutine(proccessJson(json));
        }
        IEnumerator proccessJson(Dictionary<string,object> json) {
        	// Database writes start a quarter second after the response, in a later frame.
        	yield return new WaitForSeconds(0.25f);
			SQLite sql = SQLite.Instance;

            // Each configuration set is routed by slug. game-settings goes to the Settings table,
            // while the listed slugs and any slug containing light or loot. are stored in Configs
            // as serialized JSON. Every other slug is dropped.
            if (json.ContainsKey("configurations") && (json["configurations"] as object[]).Length > 0)
            {
			    foreach(Dictionary<string, object> set in json["configurations"] as object[]) {
		            if (set.ContainsKey("slug") && ((set["slug"] as string == "game-settings")))
		            {
			            sql.Settings.update(set["settings"] as string[]);
		            } else if ((set.ContainsKey("slug"))) {
				        if ((set["slug"] as string).IndexOf("light") != -1 ||
				            (set["slug"] as string).IndexOf("loot.") != -1 || 
				            (set["slug"] as string) == "rarity" || 
				            (set["slug"] as string) == "player.baseattributes" || 
				            (set["slug"] as string) == "power.factors" || 
                            (set["slug"] as string) == "contribution" ||
                            (set["slug"] as string) == "contribution_progressed")
				        {
				            sql.Configs.update(set["slug"] as string, JsonWriter.Serialize(set["settings"]));	        
				        }
                    }
		        }
            }
            if (json.ContainsKey("device"))
            {
                Dictionary<string, object> deviceInfo = (json["device"] as Dictionary<string, object>);
                if (deviceInfo.ContainsKey("play_song"))
                {
                    sql.Configs.update("device.play_song", deviceInfo["play_song"].ToString());
                }
            }
            // Sections that are absent or empty are skipped, and their tables are not updated.
            if (json.ContainsKey("sectors") && (json["sectors"] as object[]).Length > 0 )
            {
		        sql.Sectors.update(json["sectors"] as object[]);
            }
			if (json.ContainsKey("maps") && (json["maps"] as object[]).Length > 0 )
            {
		        sql.Maps.update(json["maps"] as object[]);
            }
            if (json.ContainsKey("items") && (json["items"] as object[]).Length > 0 )
            {
                sql.Items.update(json["items"] as object[]);
            }
            if (json.ContainsKey("achievements") && (json["achievements"] as object[]).Length > 0 )
            {
                sql.Achievements.update(json["achievements"] as object[]);
            }
            if (json.ContainsKey("globals"))
            {
                // The timestamp is saved after all the data sections, so it only advances once
                // this run's rows have been written.
                sql.Configs.update("import.timestamp", (json["globals"] as Dictionary<string, object>)["timestamp"].ToString());
            }


            StartCoroutine(StopTask());
		}

        /// <summary>
        /// Waits for the end of the frame, raises complete and removes only this component, not its
        /// GameObject. complete is raised on success and failure alike.
        /// </summary>
        IEnumerator StopTask()
        {
            yield return new WaitForEndOfFrame();

            complete(this);
            GameObject.Destroy( this );
        }
    }
}
