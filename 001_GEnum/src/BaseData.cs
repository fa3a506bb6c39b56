/*
 * Declares two empty classes, ItemData and TeamData, with no members.
 */
using UnityEngine;
public class ItemData
{
}
public class TeamData
{
}
