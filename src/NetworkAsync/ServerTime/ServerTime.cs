/*
 * Posts the start of a timer for a player to the server's setTime script, then applies the
 * returned end time locally. The timer type selects a field name, which is sent as Type and also
 * used in the saved key "UtcTime" plus that name. When the reply's check value is not "false", it
 * is stored, and for room, card and improvement timers it is compared with the current timestamp
 * to get remaining minutes. The component destroys its own GameObject one second after the request
 * finishes, whether it succeeded or failed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using NetworkAsync.Alliance;
using LitJson;
using UnityEngine;

namespace NetworkAsync.ServerTime
{
    public class ServerTime : MonoBehaviour
    {
        /// <summary>
        /// The _time argument holds minutes as text. The ownShield flag controls whether a shield
        /// result is applied locally.
        /// </summary>
        public void Set(string idPlayer, string _time, ServerTimer.Type _type, int vip, bool ownShield)
        {
            StartCoroutine(_SetPlayer(idPlayer, _time, _type, vip, ownShield));
        }

        IEnumerator _SetPlayer(string idPlayer, string _time, ServerTimer.Type _type, int vip, bool ownShield)
        {
            string joinURL = "/Replica/ServerTime/setTime.php?";

            WWWForm form = new WWWForm();
            form.AddField("idPlayer", idPlayer);
            form.AddField("Minutes", _time);
            string _typeName = string.Empty;
            // VipBuy and VipAward share the name "VipTime". A type not listed here leaves the name
            // empty and sends an empty Type.
            if (_type == ServerTimer.Type.VipBuy || _type == ServerTimer.Type.VipAward) { _typeName = "VipTime"; } 
            else if (_type == ServerTimer.Type.Shield) { _typeName = "ShieldTime"; }
            else if (_type == ServerTimer.Type.BlackMarcket) { _typeName = "BlackMarcketTime"; }
            else if (_type == ServerTimer.Type.TranscriptInfo) { _typeName = "InfoTime"; }
            else if (_type == ServerTimer.Type.EnergyAds) { _typeName = "TimeAdsEnergy"; }
            else if (_type == ServerTimer.Type.SlotAds) { _typeName = "TimeAdsSlot"; }
            else if (_type == ServerTimer.Type.OpenRoom) { _typeName = "TimeOpenRoom"; }
            else if (_type == ServerTimer.Type.LearnCard) { _typeName = "TimeLearnCard"; }
            else if (_type == ServerTimer.Type.Improve) { _typeName = "TimeImprove"; }

            // Runs before the request, so it happens even if the request fails.
            ServerTimer.instance.SetCheck(_type);

            form.AddField("VIP", vip.ToString());
            form.AddField("Type", _typeName);

            WWW hs_post = new WWW(ServerData.hosts[ServerData.valueHost] + joinURL, form);
            yield return hs_post;
            if (hs_post.error != null)
            {
                Debug.Log("There was an error set time : " + hs_post.error);
            }
            else
            {
                // The current timestamp is taken after the reply arrives and is used below to turn
                // the server's end value into remaining minutes.
                double time = UtcToTime.Timestamp(DateTime.Now);
                JsonData jdata = JsonMapper.ToObject(hs_post.text);
                if (jdata["check"].ToString() != "false")
                {
                    // A shield result is saved only in the ownShield branch below.
                    if (_type != ServerTimer.Type.Shield) { PlayerSave.SetString("UtcTime" + _typeName, jdata["check"].ToString(), false); }
                    if (_type == ServerTimer.Type.VipBuy) { Vip.FinishBuyVip(); }
                    if (_type == ServerTimer.Type.VipAward) { Vip.FinishAwardVip(true); }
                    // Converts minutes to seconds: "30" gives 1800.
                    if (_type == ServerTimer.Type.SlotAds) { ServerTimer.instance.utcGatcha = double.Parse(_time) * 60; }
                    if (_type == ServerTimer.Type.EnergyAds) { ServerTimer.instance.utcEnergy = double.Parse(_time) * 60; }

                    if (_type == ServerTimer.Type.Shield && ownShield)
                    {
                        Shield.instance.SetFinish(true);
                        PlayerSave.SetString("UtcTime" + _typeName, jdata["check"].ToString(), false);
                    }

                    // Remaining minutes are (check minus now) divided by 60, with integer
                    // division. For example, check 1000600 and now 1000000 give 10.
                    if (_type == ServerTimer.Type.OpenRoom) { BaseEditor.instance.ActiveButton(1, (int.Parse(jdata["check"].ToString()) - (int)time) / 60); }
                    if (_type == ServerTimer.Type.LearnCard) { DrawningCard.instance.SetTime((int.Parse(jdata["check"].ToString()) - (int)time) / 60); DrawningCard.openPanelFinish = true; }
                    if (_type == ServerTimer.Type.Improve) { Improvement.instance.SetTimer((int.Parse(jdata["check"].ToString()) - (int)time) / 60); }
                    PlayerSave.Save(true);
                }
            }
            // The one-second delay lets the coroutine finish before the object is removed.
            Destroy(gameObject, 1);
        }
    }
}
