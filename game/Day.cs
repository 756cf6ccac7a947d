/*
 * Drives a day and night cycle from the device clock. t counts hours since 06:00 and advances each
 * frame by deltaTime times speed. Update picks the sun or moon, colors three images by
 * interpolating keyframe arrays, and turns the planet image. When t passes the last keyframe of a
 * color array, that method resets t to 0 and the cycle starts over.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One color keyframe; timePosition uses the same hours-since-06:00 units as t, and each array must
/// list its keyframes in ascending order.
/// </summary>
[System.Serializable]
public class DayColor
{
    public Color color;
    public float timePosition;
}
public class Day : MonoBehaviour
{
    public DayColor[] dayColors;
    public DayColor[] dayColorsGradiant;
    public DayColor[] cityColors;

    public float speed;
    public float t;

    public Image dayImg;
    public Image dayImgGradiant;
    public Image cityImg;
    public GameObject moon, sun, planet, stars;

    public Transform planetMarkerStart, planetMarkerEnd;

    void Start()
    {
        int h = System.DateTime.Now.Hour;
        int mi = System.DateTime.Now.Minute;
        int s = System.DateTime.Now.Second;
        totalSeconds = h*3600 + mi*60 +s;
        // Converted to a per-second rate, so a speed of 1 keeps t in step with real time.
        speed = speed/3600f;
        // Shifts the clock so that 06:00 is t = 0: 08:00 gives 2, and 03:00 gives 21.
        if(totalSeconds/3600f > 6)
        {
            t = (totalSeconds / 3600f) - 6;
        }
        else
        {
            t = (totalSeconds / 3600f ) + 18;
        }
        float tf = 0;
        // tf is the position within the current 12-hour half, and the start angle is tf / 12 × 44
        // degrees, so tf = 6 rotates the planet by -22 degrees about z.
        if (t > 12)
        {
            tf = t - 12;
        }
        else
        {
            tf = t;
        }
        planet.GetComponent<RectTransform>().rotation = planetMarkerStart.rotation;
        planet.GetComponent<RectTransform>().Rotate(new Vector3(0,0,-(tf/12)*44));
    }

    public float totalSeconds;

    void Update()
    {
        rotatePlanet();
        dayImg.color = returnColor();
        dayImgGradiant.color = returnGradiantColor();
        cityImg.color = returnCityColor();

        t += (Time.deltaTime * speed);
        // t above 12 means the clock is past 18:00.
        if (t > 12)
        {
            moon.SetActive(true);
            sun.SetActive(false);
        }
        else
        {
            moon.SetActive(false);
            sun.SetActive(true);
        }
    }

    Color returnColor()
    {
        for (int i = 0; i < dayColors.Length; i++)
        {
            if (i != dayColors.Length - 1)
            {
                // Returns the blend for the first segment whose end is at or above t; keyframes at
                // 0 and 6 with t = 3 give a halfway blend. Color.Lerp clamps its factor, so a t
                // before the first keyframe gives the first color.
                if (t <= dayColors[i + 1].timePosition)
                {
                    return Color.Lerp(dayColors[i].color, dayColors[i + 1].color, (t - dayColors[i].timePosition) / (dayColors[i + 1].timePosition - dayColors[i].timePosition));
                }
            }
            else
            {
                // Reached only when t lies past every keyframe; t then wraps to 0 and the first
                // color is returned.
                t = 0;
            }
        }
        return dayColors[0].color;
    }

    Color returnGradiantColor()
    {
        for (int i = 0; i < dayColorsGradiant.Length; i++)
        {
            if (i != dayColorsGradiant.Length - 1)
            {
                if (t <= dayColorsGradiant[i + 1].timePosition)
                {
                    return Color.Lerp(dayColorsGradiant[i].color, dayColorsGradiant[i + 1].color, (t - dayColorsGradiant[i].timePosition) / (dayColorsGradiant[i + 1].timePosition - dayColorsGradiant[i].timePosition));
                }
            }
            else
            {
                t = 0;
            }
        }
        return dayColorsGradiant[0].color;
    }

    Color returnCityColor()
    {
        for (int i = 0; i < cityColors.Length; i++)
        {
            if (i != cityColors.Length - 1)
            {
                if (t <= cityColors[i + 1].timePosition)
                {
                    return Color.Lerp(cityColors[i].color, cityColors[i + 1].color, (t - cityColors[i].timePosition) / (cityColors[i + 1].timePosition - cityColors[i].timePosition));
                }
            }
            else
            {
                t = 0;
            }
        }
        return cityColors[0].color;
    }

    void rotatePlanet()
    {
        // Compares the z components of the two rotation quaternions; once the planet reaches or
        // passes the end marker, it snaps back to the start marker.
        if(planet.GetComponent<RectTransform>().rotation.z <= planetMarkerEnd.rotation.z)
        {
            planet.GetComponent<RectTransform>().rotation = planetMarkerStart.rotation;
        }
        // Turns 88 degrees over a full cycle whose length is the last keyframe's time; with a last
        // keyframe of 24, that is about 3.67 degrees per hour of t, which matches the 44 degrees
        // per 12 hours used in Start.
        planet.GetComponent<RectTransform>().Rotate(new Vector3(0, 0, -88/dayColors[dayColors.Length - 1].timePosition) * Time.deltaTime * speed);
    }
}
