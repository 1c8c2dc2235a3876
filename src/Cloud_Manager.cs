/*
 * Builds the cloud pool at start: 4 front, 7 middle and 12 back clouds from one prefab. Each cloud
 * is configured through Cloud.Make and parented under this object. Restart restarts every cloud in
 * the pool.
 */
using UnityEngine;

public class Cloud_Manager : MonoBehaviour
{
    public GameObject PF_Cloud;

    Cloud[] Clouds;

    int MakeCountType_0 = 4;
    int MakeCountType_1 = 7;
    int MakeCountType_2 = 12;

    void Start()
    {
        int TemInx = 0;

        // The array length is the sum of the three counts, 23. TemInx keeps counting across the
        // three loops, so each layer fills the slots that follow the previous layer's.
        Clouds = new Cloud[MakeCountType_0 + MakeCountType_1 + MakeCountType_2];

        for (int a = 0; a < MakeCountType_0; a++)
        {
            Clouds[TemInx] = Instantiate(PF_Cloud).GetComponent<Cloud>();
            Clouds[TemInx].Make(0);
            Clouds[TemInx].transform.parent = this.transform;
            TemInx++;
        }

        for (int a = 0; a < MakeCountType_1; a++)
        {
            Clouds[TemInx] = Instantiate(PF_Cloud).GetComponent<Cloud>();
            Clouds[TemInx].Make(1);
            Clouds[TemInx].transform.parent = this.transform;
            TemInx++;
        }

        for (int a = 0; a < MakeCountType_2; a++)
        {
            Clouds[TemInx] = Instantiate(PF_Cloud).GetComponent<Cloud>();
            Clouds[TemInx].Make(2);
            Clouds[TemInx].transform.parent = this.transform;
            TemInx++;
        }

    }

    /// <summary>
    /// Calls Cloud.Restart, which stops the coroutine chain already running and starts a new one.
    /// </summary>
    public void Restart()
    {
        // Walks all 23 slots filled in Start, so Start must have run before this is called.
        for (int a =0;a!= MakeCountType_0 + MakeCountType_1 + MakeCountType_2; a++)
        {
            Clouds[a].Restart();
        }

    }

}
