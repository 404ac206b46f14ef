/*
 * Publishes its component as GameRoot.m_Instance in Awake; a later instance overwrites an earlier
 * one.
 */
using UnityEngine;

public class GameRoot : MonoBehaviour 
{
    public static GameRoot m_Instance;

	void Awake ()
    {
        m_Instance = this;
	}
}
