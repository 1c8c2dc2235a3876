using UnityEngine;

public class Cloud_Manager : MonoBehaviour
{
    public GameObject PF_Cloud;

    Cloud[] Clouds;

    int MakeCoundType_0 = 4;
    int MakeCoundType_1 = 7;
    int MakeCoundType_2 = 12;

    void Start()
    {
        int TemInx = 0;

        // The array holds every cloud of every type, 4 + 7 + 12 = 23, filled in type order by the
        // shared index.
        Clouds = new Cloud[MakeCoundType_0 + MakeCoundType_1 + MakeCoundType_2];

        for (int a = 0; a < MakeCoundType_0; a++)
        {
            Clouds[TemInx] = Instantiate(PF_Cloud).GetComponent<Cloud>();
            Clouds[TemInx].Make(0);
            Clouds[TemInx].transform.parent = this.transform;
            TemInx++;
        }

        for (int a = 0; a < MakeCoundType_1; a++)
        {
            Clouds[TemInx] = Instantiate(PF_Cloud).GetComponent<Cloud>();
            Clouds[TemInx].Make(1);
            Clouds[TemInx].transform.parent = this.transform;
            TemInx++;
        }

        for (int a = 0; a < MakeCoundType_2; a++)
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
        for (int a =0;a!= MakeCoundType_0 + MakeCoundType_1 + MakeCoundType_2; a++)
        {
            Clouds[a].Restart();
        }

    }

}
