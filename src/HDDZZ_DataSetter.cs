/*
 * Scene singleton whose Awake turns the public playerHoleList and propsList into lookup
 * dictionaries keyed by Level and by ID, for direct access to growth rows and prop entries.
 */
using DalneNor.Base;
using QFramework;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 数据设置器 
/// </summary>
public class HDDZZ_DataSetter : MonoSingleton<HDDZZ_DataSetter>
{
    /// <summary>
    /// 黑洞Level成长链表
    /// </summary>
    public List<PlayerHole> playerHoleList;
    /// <summary>
    /// 道具列表
    /// </summary>
    public List<Props> propsList;


    public Dictionary<string, PlayerHole> playerHoleDict;
    public Dictionary<string,Props> propsDict;


    private void Awake()
    {
        playerHoleDict= new Dictionary<string, PlayerHole>();
        for (int i = 0; i < playerHoleList.Count ; i++)
        {
            // Dictionary.Add throws on a repeated key, so two rows with the same Level or ID stop
            // Awake.
            playerHoleDict.Add(playerHoleList[i].Level , playerHoleList[i]);
        }
        propsDict = new Dictionary<string, Props>();
        for (int i = 0; i < propsList.Count; i++)
        {
            propsDict.Add(propsList[i].ID, propsList[i]);
        }
    }

}
