/*
 * Holds a boss's health, which only changes while Global.BossRoom is set. On the first Update
 * inside the boss room it fills lives to maxlives and finds the two boss health bars, retrying
 * each frame while the lookup throws. Receive subtracts damage through Lives, whose setter
 * refreshes the bars, scores each hit the boss survives, and calls Die when lives reach zero or
 * below. Die spawns the Death prefab, adds the kill bonus and clears the boss-room flags while
 * setting Global.DaEnd.
 */
using UnityEngine;

public class BossDamageReceiver : MonoBehaviour
{
    [SerializeField] private GameObject Death;
    [SerializeField] public int maxlives = 10;
    [SerializeField] private int point = 10;

    [SerializeField] private float ang;
    [SerializeField] private int lives;

    private bool HealthSet = false;

    private LivesBarBoss livesbarboss;
    private LivesBarBossEmpty livesbarbossempty;

    public int Lives
    {
        get { return lives; }

        set
        {
            // Values above maxlives are ignored, so with maxlives 10 setting 11 keeps the old
            // value; zero and negative values are stored.
            if (value < (maxlives + 1))
            {
                lives = value;

                //Устанавливаем размер полосы жизни 
                livesbarboss.Refresh();
                //Устанавливаем размер пустой полосы жизни
                livesbarbossempty.Refresh();
            }
        }
    }
    public void Receive(int dmg)
    {
        if (Global.BossRoom)
        {
            Lives -= dmg;

            //Устанавливаем размер полосы жизни 
            livesbarboss.Refresh();
            //Устанавливаем размер пустой полосы жизни
            livesbarbossempty.Refresh();
            Global.BW = true;
            if (Lives <= 0)
            {
                Die();
            }
            else
            {
                Global.points += point;
            }
        }
    }

    void Die()
    {
        if (Death != null)
        {
            Instantiate(Death, transform.position, Quaternion.AngleAxis(ang, Vector3.forward));
        }
        Destroy(gameObject);
        // The kill bonus is point squared: with point 10 it adds 100.
        Global.points += point * point;
        Global.BossRoom = false;
        Global.BW = false;
        Global.DaEnd = true;
    }

    void Update()
    {
        if (Global.BossRoom)
        {
            try
            {
                if (!HealthSet)
                {
                    lives = maxlives;

                    livesbarboss = FindObjectOfType<LivesBarBoss>();
                    //Устанавливаем размер полосы жизни 
                    livesbarboss.Refresh();

                    //Находим полосу
                    livesbarbossempty = FindObjectOfType<LivesBarBossEmpty>();
                    //Устанавливаем размер пустой полосы жизни
                    livesbarbossempty.Refresh();

                    HealthSet = true;
                }
            }
            catch
            {
                HealthSet = false;
            }
        }
    }
}
