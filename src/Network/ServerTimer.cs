/*
 * Static holder for timer kinds, two stored UTC values, and a list of kinds to check that SetCheck
 * fills.
 */
using System.Collections.Generic;
using UnityEngine;

public class ServerTimer : MonoBehaviour
{
    public static ServerTimer instance;

    public enum Type
    {
        VipBuy,
        VipAward,
        Shield,
        BlackMarcket,
        TranscriptInfo,
        EnergyAds,
        SlotAds,
        OpenRoom,
        LearnCard,
        Improve
    }

    public double utcGatcha;
    public double utcEnergy;

    List<Type> checkList = new List<Type>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Adding a type already in the list is ignored, so each type appears in it at most once.
    /// </summary>
    public void SetCheck(Type type)
    {
        if (!checkList.Contains(type))
            checkList.Add(type);
    }
}
