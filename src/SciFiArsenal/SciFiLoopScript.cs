/*
 * Spawns chosenEffect at this object's position and rotation, destroys it after loopTimeLimit
 * seconds, and then repeats, starting from Start and running for as long as the object lives.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace SciFiArsenal
{
    public class SciFiLoopScript : MonoBehaviour
    {

        public GameObject chosenEffect;
        public float loopTimeLimit = 2f;

        void Start()
        {
            PlayEffect();
        }

        public void PlayEffect()
        {
            StartCoroutine("EffectLoop");
        }
        IEnumerator EffectLoop()
        {
            GameObject effectPlayer = Instantiate(chosenEffect, transform.position, transform.rotation);
            yield return new WaitForSeconds(loopTimeLimit);
            Destroy(effectPlayer);
            // Starts a fresh coroutine for the next cycle, so only one effect instance exists at a
            // time.
            PlayEffect();
        }
    }
}
