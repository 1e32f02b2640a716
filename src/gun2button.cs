using UnityEngine;

public class gun2button : MonoBehaviour
{
    public bool Gun2;
    public GameObject gun1;
    public GameObject gun2;
    public GameObject gun3;
    public GameObject[] bullets;
    public int totalbullets;
    private int bulletsLeft = 3;

    /// <summary>
    /// The bulletsLeft set in Awake is replaced by the static bullet count on the first Update.
    /// </summary>
    void Awake()
    {

        if (Gun2)
        {
            gun1.SetActive(false);
            gun2.SetActive(true);
            gun3.SetActive(false);
            bulletsLeft = 3;
        }
        else
        {
            gun1.SetActive(false);
            gun2.SetActive(false);
            gun3.SetActive(true);
            bulletsLeft = 5;
        }
    }

    void Start()
    {
        for (int i = 0; i < totalbullets; i++)
        {
            bullets[i].SetActive(true);
        }

    }

    // Update is called once per frame
    void Update()
    {
		
        bulletsLeft = arbazstaticclass.bullets;
        for (int i = 0; i < bullets.Length; i++)
        {
            bullets[i].SetActive(false);
        }


        for (int i = 0; i < bulletsLeft && i < bullets.Length; i++)
        {
            bullets[i].SetActive(true);
        }
    }
}
