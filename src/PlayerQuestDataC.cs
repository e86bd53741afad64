/*
 * Inspector-filled QuestSetting array on a component, three slots by default.
 */
using UnityEngine;

public class PlayerQuestDataC : MonoBehaviour
{
    public QuestSetting[] MyQuest = new QuestSetting[3];
}
