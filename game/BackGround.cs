/*
 * Runs a tap-to-earn scene. A tap on the background spawns a money pickup, a floating value text
 * and a tap particle. Building upgrades drop a new floor in from above, and a one-second timer
 * turns recent taps plus BPPS into a per-second profit label. Once enough objects are grounded,
 * Update starts a truck sequence. touchCount throttles taps, recentTaps feeds the profit sum,
 * groundedObjs (only read here) drives the truck and dialog, and truckReady keeps one truck run
 * going until PlayerIn ends it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scene controller for spawning and timed events; every prefab and scene reference below is
/// assigned in the inspector.
/// </summary>
public class BackGround : MonoBehaviour
{
    public GameObject moneyPrefab;
    public GameObject cashStackPrefab;
    public GameObject shinyMoneyPrefab;
    public GameObject currentMoney;
    public GameObject shinyCashStack;
    public GameObject currentCashStack;
    public GameObject ground;
    public GameObject boxGround;
    public GameObject cashStackGround;

    public float moneySpeed;
    public float cashStackSpeed;
    public float randomFactor;
    public GameObject player;
    public bool isFacingRight;
    public GameObject character;
    public GameObject cashStackSpawnPoint;
    public List<GameObject> buttons;
    public float buildingObjSpeed;
    public double recentTapProfit;
    public int tapProfitTimeRange;
    public Text totalProfitPsText;
    public GameObject moneyTextPrefab;
    public GameObject moneyTexts;
    public GameObject moneyParent;
    public float moneyTextSpeed;
    public int touchCount;
    public GameObject buttonParent;
    public List<GameObject> buttonsObj;
    public GameObject tapPrefab;
    public GameObject moneyCollectPrefab;
    public GameObject superChargerPrefab;
    public GameObject superChargerObj;
    public GameObject collisionPrefab;
    public GameObject superTapPrefab;
    public GameObject currentTapPrefab;
    public GameObject truck;
    public GameObject quickCashPrefab;
    public GameObject starExplosionPrefab;
    public GameObject diamondParticle;

    public GameObject playerOutPos;
    public GameObject truckOutPos;
    public int groundedObjs;
    public int trukComeTreshold;
    /// <summary>
    /// Unity cannot serialize a list of lists, so each building's floors sit in this wrapper to
    /// show in the inspector.
    /// </summary>
    [Serializable]
    public class ListWrapper
    {
        public List<GameObject> floorList;
    }

    /// <summary>
    /// Indexed first by Building.id, then by floor index; the floor index lines up with
    /// GameManager.bonusUpgradeLevels.
    /// </summary>
    public List<ListWrapper> buildingsObj = new List<ListWrapper>();
    /// <summary>
    /// Tap timestamps; TotalProfitCalculator drops those older than tapProfitTimeRange seconds.
    /// </summary>
    public List<DateTime> recentTaps = new List<DateTime>();
    public GameObject[] cars;
    public int incomeParticleCount;
    /// <summary>
    /// Cleared when TruckCame starts and set again in PlayerIn, so TruckCheck starts only one truck
    /// per cycle.
    /// </summary>
    bool truckReady = true;

    // Start is called before the first frame update
    void Start()
    {
        // GenerateMoney, GenerateCashStack and GenerateTapParticle instantiate these current*
        // fields, so they must be set before the first tap.
        currentMoney = moneyPrefab;
        currentTapPrefab = tapPrefab;
        currentCashStack = cashStackPrefab;
        // Timers are invoked by method name: profit every second from now, a car after 5 s and
        // then every 30 s, dialog every second.
        InvokeRepeating("TotalProfitCalculator", 0, 1);
        InvokeRepeating("CarCome", 5, 30);
        InvokeRepeating("AsgharDialog", 0, 1);
    }

    // Update is called once per frame
    void Update()
    {
        TruckCheck();
    }

    public void OnPointerUp(BaseEventData eData)
    {

        // CheckConcurrentTouch raises touchCount and WaitTouch lowers it a moment later, so any
        // release that lands before then is ignored.
        if (touchCount < 1)
        {
            CheckConcurrentTouch();
            bool canJump = GameManager.Instance.player.GetComponent<Player>().TapScreen();
            // The integer Range excludes its upper bound, so this picks 1 to 4 and each case is
            // equally likely.
            switch (UnityEngine.Random.Range(1, 5))
            {
                case 1:
                    AudioManager.Instance.Play("asghar1", 2);
                    break;
                case 2:
                    AudioManager.Instance.Play("asghar2", 2);
                    break;
                case 3:
                    AudioManager.Instance.Play("asghar3", 2);
                    break;
                case 4:
                    AudioManager.Instance.Play("asghar5", 2);
                    break;
            }
            // The tap is logged even when TapScreen returns false, so it still counts toward the
            // per-second profit.
            recentTaps.Add(DateTime.Now);
            if (canJump)
            {
                PointerEventData m_Data = eData as PointerEventData;
                // pressPosition is where the press began, not where it was released.
                Vector3 genPos = Camera.main.ScreenToWorldPoint(m_Data.pressPosition);
                GenerateMoney(genPos, false);
                GenerateTapParticle(genPos);
            }
        }
    }
    public void GenerateMoney(Vector3 touchPos, bool isAutoTap)
    {
        GameObject newMoney = Instantiate(currentMoney);
        newMoney.name = "Money";
        newMoney.transform.SetParent(moneyParent.transform);
        // With randomFactor 4, x lies in [-2, 2] and y = sqrt(4 - x²), so the offset falls on an
        // upper half circle; x = 1 gives y ≈ 1.73.
        float x = UnityEngine.Random.Range(-randomFactor / 2.0f, randomFactor / 2.0f);
        float y = (float)Math.Sqrt((randomFactor) - Math.Pow(x, 2));
        newMoney.transform.position = touchPos + new Vector3(x, y, 0.0f);
        Vector3 pos = new Vector3(newMoney.transform.position.x, 0, player.transform.position.z);
        // A spawn point below 0.1 gets a random height from 1 to 3.5; a higher one keeps its
        // height. Depth is always the player's z.
        if(newMoney.transform.position.y < 0.1)
        {
            pos.y = UnityEngine.Random.Range(1, 3.5f);
        }
        else
        {
            pos.y = newMoney.transform.position.y;
        }
        pos.z = player.transform.position.z;
        newMoney.transform.position = pos;
        // Asghar's allMoney list holds every pickup spawned here, cash stacks included.
        character.GetComponent<Asghar>().allMoney.Add(newMoney);
        newMoney.GetComponent<Money>().ground = ground;
        newMoney.GetComponent<Money>().speed = moneySpeed;
        newMoney.GetComponent<Money>().player = player;
        GameObject moneyText = Instantiate(moneyTextPrefab);
        // Auto-tap texts move at a fixed speed of 3; manual taps use moneyTextSpeed.
        if (isAutoTap)
        {
            moneyText.GetComponent<MoneyText>().isForAutoTap = true;
            moneyText.GetComponent<MoneyText>().speed = 3;
        }
        else
        {
            moneyText.GetComponent<MoneyText>().speed = moneyTextSpeed;
        }
        // worldPositionStays false keeps the prefab's local layout under moneyTexts; the world
        // position is then set to the pickup's.
        moneyText.transform.SetParent(moneyTexts.transform, false);
        moneyText.name = "moneyText";
        // The text shows moneyPertap × handOfMidas, the same per-tap value TotalProfitCalculator
        // adds up.
        moneyText.GetComponentInChildren<Text>().text = GameManager.Instance.TextNumber(GameManager.Instance.player.moneyPertap * GameManager.Instance.handOfMidas);
        moneyText.transform.position = pos;
        moneyText.GetComponent<MoneyText>().player = player;
    }

    public void GenerateCashStack()
    {
        GameObject newCashStack = Instantiate(currentCashStack);
        newCashStack.name = "CashStack";
        newCashStack.GetComponent<Money>().isCashStack = true;
        // Cash stacks appear at a random x in [-2, 2] at the spawn point's height and fall onto
        // cashStackGround rather than ground.
        Vector3 pos = new Vector3(UnityEngine.Random.Range(-2.0f, 2.0f), cashStackSpawnPoint.transform.position.y, player.transform.position.z);
        newCashStack.transform.position = pos;
        character.GetComponent<Asghar>().allMoney.Add(newCashStack);
        newCashStack.GetComponent<Money>().ground = cashStackGround;
        newCashStack.GetComponent<Money>().speed = cashStackSpeed;
        newCashStack.GetComponent<Money>().player = player;
    }

    public void AddBuilding(Building building)
    {
        // Finds the first bonus level equal to the building's reached level, skipping level 1200.
        // Floor i of that building is then shown, and break limits each call to one floor; with no
        // match nothing changes.
        for (int i = 0; i < GameManager.Instance.bonusUpgradeLevels.Count; i++)
        {
            if (GameManager.Instance.bonusUpgradeLevels[i] == building.ReachedLevel && building.ReachedLevel != 1200)
            {
                buildingsObj[building.id].floorList[i].AddComponent<BuildingObj>();

                // The floor's resting height is kept before the lift and becomes BuildingObj's
                // target, so the floor moves back down to it.
                float cachedY = buildingsObj[building.id].floorList[i].transform.position.y;

                // The building's button and collect sign are placed at the floor's resting
                // position, with the sign 0.5 above it.
                GameObject button = Instantiate(buttons[building.id]);
                button.name = "button " + building.id;
                button.transform.SetParent(buttonParent.transform, false);
                button.transform.position = buildingsObj[building.id].floorList[i].transform.position;
                Vector3 temp = buildingsObj[building.id].floorList[i].transform.position;
                temp.y += 0.5f;
                building.collectSign.transform.position = temp;
                building.collectSignButton.GetComponent<RectTransform>().position = temp;
                buttonsObj.Add(button);
                // The lift is 5.5 + 2·(i + 1): floor 0 starts 7.5 units up, floor 2 starts 11.5
                // units up.
                Vector3 liftedPos = new Vector3(buildingsObj[building.id].floorList[i].transform.position.x, buildingsObj[building.id].floorList[i].transform.position.y + ((5.5f) + (((i + 1) * 2))), buildingsObj[building.id].floorList[i].transform.position.z);
                buildingsObj[building.id].floorList[i].transform.position = liftedPos;
                buildingsObj[building.id].floorList[i].GetComponent<BuildingObj>().player = player;
                buildingsObj[building.id].floorList[i].GetComponent<BuildingObj>().speed = buildingObjSpeed;
                buildingsObj[building.id].floorList[i].GetComponent<BuildingObj>().target.y = cachedY;
                buildingsObj[building.id].floorList[i].SetActive(true);
                break;
            }
        }
    }

    public void TotalProfitCalculator()
    {
        int incomeTapCount = 0;
        // Expired entries are removed in place; i-- keeps the index on the element that moved into
        // the removed slot.
        for (int i = 0; i < recentTaps.Count; i++)
        {
            if ((DateTime.Now - recentTaps[i]).TotalSeconds > tapProfitTimeRange)
            {
                recentTaps.RemoveAt(i);
                i--;
            }
            else
            {
                incomeTapCount++;
            }
        }
        // Averages tap income over the window: 6 taps in a 3 s window at moneyPertap 10 and
        // handOfMidas 2 gives 6·10·2/3 = 40 per second.
        recentTapProfit = (incomeTapCount * GameManager.Instance.player.moneyPertap * GameManager.Instance.handOfMidas) / tapProfitTimeRange;
        // The label shows tap income plus GameManager's BPPS.
        totalProfitPsText.text = GameManager.Instance.TextNumber(recentTapProfit + GameManager.Instance.BPPS);
    }

    public void CheckConcurrentTouch()
    {
        // Raises touchCount to block further taps; WaitTouch lowers it again after the delay.
        if (touchCount < 2)
        {
            touchCount++;
            StartCoroutine(WaitTouch());
        }
    }
    IEnumerator WaitTouch()
    {
        // WaitForSeconds resumes on a frame, so at normal frame rates this 0.005 s delay ends on
        // the next frame.
        yield return new WaitForSeconds(0.005f);
        touchCount--;
    }

    public void GenerateTapParticle(Vector3 genPos)
    {
        Vector3 pos = genPos;
        // Particles go at one unit less z than the player and are rotated -90° on X.
        pos.z = player.transform.position.z - 1;
        Instantiate(currentTapPrefab, pos, Quaternion.Euler(-90.00001f, 0, 0));
    }

    public void GenerateIncomeParticle(Vector3 genPos, int number)
    {
        // incomeParticleCount works as a 0.5 s cooldown: after one burst, further calls do nothing
        // until WaitDecrease runs.
        if (incomeParticleCount < 1)
        {
            for (int i = 0; i < number; i++)
            {
                // insideUnitCircle has radius 1, so each particle lands within about 0.67 of
                // genPos.
                Vector3 shiftInsideCircle = UnityEngine.Random.insideUnitCircle / 1.5f;
                shiftInsideCircle.z = 0;
                Vector3 particlePos = genPos + shiftInsideCircle;
                particlePos.z = player.transform.position.z;
                Instantiate(moneyCollectPrefab, particlePos, Quaternion.Euler(-90.00001f, 0, 0));
                // Range(1, 101) gives 1 to 100, so each particle has a 30% chance to play the
                // collect sound.
                int rand = UnityEngine.Random.Range(1, 101);
                if (rand <= 30)
                {
                    AudioManager.Instance.Play("collectMoney");
                }
            }
            incomeParticleCount++;
            StartCoroutine(WaitDecrease());
        }
    }

    IEnumerator WaitDecrease()
    {
        yield return new WaitForSeconds(0.5f);
        if (incomeParticleCount > 0)
        {
            incomeParticleCount--;
        }

    }

    public void GenerateSuperChargerParticle()
    {
        Vector3 pos = new Vector3(0, -0.02f, 0);
        pos.z = player.transform.position.z - 1;
        // Only the most recent supercharger instance is kept in superChargerObj.
        superChargerObj = Instantiate(superChargerPrefab, pos, Quaternion.Euler(90.00001f, 0, 0));
    }

    public void GenerateCollisionParticle(Vector3 genPos)
    {
        Vector3 pos = genPos;
        pos.z = player.transform.position.z - 1;
        Instantiate(collisionPrefab, pos, Quaternion.Euler(-90.00001f, 0, 0));
    }

    public void PlayerOut()
    {
        // CancelInvoke stops every repeating call on Asghar, including the Collect loop that
        // PlayerIn restarts; the player then walks to the exit x.
        character.GetComponent<Asghar>().Flip(playerOutPos.transform.position);
        character.GetComponent<Asghar>().CancelInvoke();
        player.GetComponent<Character>().target.x = playerOutPos.transform.position.x;
    }

    public void InitTruck()
    {
        truck.GetComponent<Truck>().player = player;
        // Sends the truck toward truckOutPos's x.
        truck.GetComponent<Truck>().target.x = truckOutPos.transform.position.x;
    }

    public void PlayerIn()
    {
        Vector3 temp = new Vector3(0.0f, 0.0f, 0.0f);
        temp.y = player.transform.position.y;
        temp.z = player.transform.position.z;
        // The player reappears at the mirror of the exit x. The target equals the position, so
        // nothing moves until target.x is set to 0 and the player walks to the center.
        temp.x = -playerOutPos.transform.position.x;
        player.transform.position = temp;
        player.GetComponent<Character>().target = temp;
        character.GetComponent<Asghar>().Flip(new Vector3(0.0f, 0.0f, 91.0f));
        player.GetComponent<Character>().target.x = 0;
        // Restarts the Collect loop, every 0.6 s, that PlayerOut cancelled.
        character.GetComponent<Asghar>().InvokeRepeating("Collect", 0f, 0.6f);
        // Allows TruckCheck to start the next truck.
        truckReady = true;
        Vector3 truckPos = new Vector3(0f, 0f, 0f);
        truckPos.y = truck.transform.position.y;
        truckPos.z = truck.transform.position.z;
        // The truck is placed at the mirror of its exit x, and its target equals that position, so
        // it waits there.
        truckPos.x = -truckOutPos.transform.position.x;
        truck.transform.position = truckPos;
        truck.GetComponent<Truck>().target = truckPos;
    }

    public void TruckCheck()
    {
        // Polled every frame. It needs enough grounded objects, Asghar in Idle on layer 0 before
        // 85% of its normalized time, and truckReady.
        if (groundedObjs >= trukComeTreshold)
        {
            if (character.GetComponent<Asghar>().m_Anim.GetCurrentAnimatorStateInfo(0).IsName("Idle"))
            {
                // normalizedTime counts completed loops in its integer part, so for a looping Idle
                // this holds only during the first 85% of the first pass.
                if (character.GetComponent<Asghar>().m_Anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.85f && truckReady)
                {
                    // StartCoroutine runs TruckCame up to its first yield at once, so truckReady
                    // is false before the next Update.
                    StartCoroutine(TruckCame());
                    PlayerOut();
                    AudioManager.Instance.Play("truck");
                    AudioManager.Instance.Play("asghar23");
                }
            }
        }
    }

    public void GenerateQuickCashParticle()
    {
        Vector3 pos = new Vector3(0, 2f, 0);
        pos.z = player.transform.position.z - 1;
        Instantiate(quickCashPrefab, pos, Quaternion.Euler(-90.00001f, 0, 0));
    }

    public void GenerateStarExplosionParticle(Vector3 genPos)
    {
        Vector3 pos = new Vector3(0, 2f, 0);
        pos.x = genPos.x;
        pos.y = genPos.y - 1f;
        pos.z = player.transform.position.z - 1;
        GameObject explosion = Instantiate(starExplosionPrefab, pos, Quaternion.Euler(0, 0, 0));
        Destroy(explosion, 4f);
    }

    public void GenerateDiamondParticle()
    {
        Vector3 pos = new Vector3(0, 0.7f, 0);
        pos.z = player.transform.position.z - 1;
        Instantiate(diamondParticle, pos, Quaternion.Euler(0, 0, 0));
    }

    void CarCome()
    {
        // Range(0, 2) returns 0 or 1, so only the first two cars are used.
        int randomIndex = UnityEngine.Random.Range(0, 2);
        // The car's target x is the mirror of its current x, so it drives across to the opposite
        // side.
        cars[randomIndex].GetComponent<Car>().target.x = -cars[randomIndex].transform.position.x;
    }

    IEnumerator TruckCame()
    {
        truckReady = false;
        // After 6 s the truck sound is faded out in steps every 0.2 s.
        yield return new WaitForSeconds(6f);
        InvokeRepeating("DecreaseTruckVol", 0f, 0.2f);
    }

    void DecreaseTruckVol()
    {
        // The truck Sound entry is looked up by name in AudioManager's sounds array each tick.
        Sound s = Array.Find(AudioManager.Instance.sounds, sound => sound.name == "truck");
        if (s == null)
        {
            Debug.LogWarning("Sound" + this.name + "not found!");
            return;
        }
        if (s.name == "truck")
        {
            // Each tick lowers the volume by 0.01, so from 0.1 it reaches the stop point in about
            // nine ticks, roughly 1.8 s.
            s.volume -= 0.01f;
            if (s.volume <= 0.01)
            {
                // The volume is reset to 0.1 for the next play before the sound is stopped and the
                // fade loop cancelled.
                s.volume = 0.1f;
                AudioManager.Instance.Stop("truck");
                CancelInvoke("DecreaseTruckVol");

            }
        }
    }


    void AsgharDialog()
    {
        // Ten grounded objects or more play one of five lines, two to four play one of two, and
        // any other count stays silent.
        if (groundedObjs >= 10)
        {
            // Runs once per second from Start, so a line is requested every second while the count
            // stays in range; whether it plays is up to AudioManager.Play.
            switch (UnityEngine.Random.Range(1, 6))
            {
                case 1:
                    AudioManager.Instance.Play("asghar4", 40);
                    break;
                case 2:
                    AudioManager.Instance.Play("asghar6", 40);
                    break;
                case 3:
                    AudioManager.Instance.Play("asghar8", 40);
                    break;
                case 4:
                    AudioManager.Instance.Play("asghar9", 40);
                    break;
                case 5:
                    AudioManager.Instance.Play("asghar10", 40);
                    break;
            }
        }
        else if (groundedObjs <= 4 && groundedObjs >= 2)
        {
            switch (UnityEngine.Random.Range(1, 3))
            {
                case 1:
                    AudioManager.Instance.Play("asghar22", 10);
                    break;
                case 2:
                    AudioManager.Instance.Play("asghar18", 10);
                    break;
            }
        }
    }
}
