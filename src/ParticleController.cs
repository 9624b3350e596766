/*
 * Pools particle effect objects that sit as children of this object, grouping them by name so
 * callers can borrow one by name and hand it back later. Awake builds the pool and sets the static
 * instance, so it must run before any call to GetParticleByName. A borrowed object stays out of
 * its list until ReturnParticle adds it back, either from a caller or from the timed coroutine
 * when autoReturn is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticleController : MonoBehaviour {

    public static ParticleController instance;
    public Dictionary<string, List<GameObject>> particles = new Dictionary<string, List<GameObject>>();

    void Awake()
    {
        instance = this;

        for(int i = 0; i < this.transform.childCount; i++){

            string key = transform.GetChild(i).name;

            // Cuts the name at its first space, so children named "Splatt" and "Splatt (1)" both
            // land in the "Splatt" list; a name that starts with a space is kept whole.
            if( key.IndexOf(' ') > 0 )
            {
                key = key.Substring(0, key.IndexOf(' '));
            }

            if (!particles.ContainsKey(key))
            {
                particles.Add(key, new List<GameObject>());
            }

            // Renaming the child to its key lets ReturnParticle find the right list from the
            // object's name alone.
            transform.GetChild(i).name = key;

            particles[key].Add(transform.GetChild(i).gameObject);
            transform.GetChild(i).gameObject.SetActive(false);
        }
    }


    public GameObject GetParticleByName(string particleName, bool autoReturn = false)
    {
        if(!particles.ContainsKey(particleName))
        {
            Debug.LogError("Could not find particle with name "+ particleName);
            return null;
        }

        if(particles[particleName].Count == 0)
        {
            Debug.LogError("particles list does not contain any objects for enemy " + particleName);
            return null;
        }

        // Borrowing takes the first pooled object and removes it, so one object is never handed
        // out twice while it is out of the pool.
        GameObject selectedParticle = particles[particleName][0];
        particles[particleName].Remove(selectedParticle);
        selectedParticle.gameObject.SetActive(true);

        if(autoReturn)
        {
            ParticleSystem ps = selectedParticle.GetComponent<ParticleSystem>();
            Renderer particleRenderer = ps.gameObject.GetComponentInChildren<Renderer>();
            if(particleRenderer != null)
            {
                // Going through sharedMaterial changes the queue for every renderer that uses that
                // material, not only this one.
                particleRenderer.sharedMaterial.renderQueue = 3100;
            }
            else
            {
                Debug.LogError("Couldn't find particle renderer");
            }


            StartCoroutine(ReturnParticleWhenDone(ps));
        }

        return selectedParticle;
    }

    IEnumerator ReturnParticleWhenDone(ParticleSystem particle)
    {
        yield return new WaitForSeconds(particle.main.duration);
        ReturnParticle(particle.gameObject);
    }

    public void ReturnParticle(GameObject particleToReturn)
    {
        if(particleToReturn == null)
        {
            return;
        }
        // Relies on the name set in Awake matching a dictionary key.
        particles[particleToReturn.gameObject.name].Add(particleToReturn);

        particleToReturn.transform.parent = this.transform;
        particleToReturn.transform.localPosition = Vector3.zero;
        particleToReturn.gameObject.SetActive(false);
    }
}
