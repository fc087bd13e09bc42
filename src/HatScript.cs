/*
 * Makes this object follow the first object tagged Player while keeping the offset it had when
 * that object was found. It either snaps to that offset each frame or eases toward it with a
 * time-scaled Lerp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HatScript : MonoBehaviour
{
    private Vector3 Offset;
    private GameObject Player;
    [SerializeField]
    private float SmoothSpeed = 10f;
    [SerializeField]
    private bool AttachToPlayer;

    private void Start()
    {
        StartCoroutine(Setup());
    }

    private IEnumerator Setup()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        while(Player == null)
        {
            Player = GameObject.FindGameObjectWithTag("Player");
            yield return null;
        }
        Offset = transform.position - Player.transform.position;
    }

    private void Update()
    {
        if(Player == null)
            return;
        if(!AttachToPlayer)
            transform.position = Vector3.Lerp(transform.position, Player.transform.position + Offset, SmoothSpeed * Time.deltaTime);
        else
            transform.position = Player.transform.position + Offset;
    }
}
