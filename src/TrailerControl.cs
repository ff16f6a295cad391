/*
 * Runs a trailer's wheels every physics step. While hitched, it reads the vertical input. It then
 * recomputes sideways and forward grip from wheel speed and sideways slide, raises or lowers the
 * support leg, and sets brake torque on each wheel by comparing the input direction with the
 * wheel-derived speed. Start must run first, because it sets mass and centre of mass and builds
 * the two friction curves that CalculateStiffness later edits and copies onto all wheels.
 * CalculateStiffness writes carSpeedKPH and the brake loop reads it in the same step, so that call
 * has to come before braking.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class TrailerControl : MonoBehaviour
{
    public bool isConnected;
    public bool isActive = true;
    public GameObject support;
    public float supportUpY;
    public float supportLength;
    public WheelCollider[] wColAll;
    public float maxBrake = 5000;
    public float minBrake = 50;
    public float carSpeedKPH;
    public float inputTorque;
    public Transform COM;

    private float averageWheelRPM;
    //frictionControl
    private WheelFrictionCurve wfcF;
    private WheelFrictionCurve wfcS;
    public float testSQRVel;

    public float frictionForwardExtremumValue = 300;
    public float frictionForwardMinValue = 100;

    public float frictionSidewaysExtremumValue = 300;
    public float frictionSidewaysMinValue = 100;

    public float trailerMass = 8000;

    private Vector3 supportStartPos;
    private bool isStartMission;
    private bool isEnterTruckCollider;

    public AudioClip connectSound;
    public GameObject destinationMarker;
    public Vector3 cargoDestinationPosition;
    public float cargoMass;
    public float cargoReward;
    public float cargoCost;
    public float cargoBreakable;

    public string cargoName;
    // Use this for initialization
    void Start()
    {
        // Mass is the trailer plus its cargo, so an 8000 trailer carrying 2000 of cargo gets a
        // rigidbody mass of 10000.
        rigidbody.centerOfMass = COM.localPosition;
        rigidbody.mass = trailerMass + cargoMass;
        Screen.sleepTimeout = 0;
        SetupWheelFrictionCurve();
        // supportStartPos is the working copy of the leg's local position; setSupport nudges it
        // and writes it back every step.
        supportStartPos = support.transform.localPosition;
    }

    void OnGUI()
    {
    }

    void FixedUpdate()
    {
        #region trailerCommands
        // Only a hitched trailer takes the player's input; an unhitched one keeps whatever
        // inputTorque it last had.
        if (isConnected == true)
        {
            inputTorque = Input.GetAxis("Vertical");
        }
        #endregion
        #region calculateFriction
        CalculateStiffness();
        #endregion

        setSupport();

        #region brake
        // A wheel gets maxBrake only when the input opposes travel: reverse input while rolling
        // forward, or forward input while rolling backward. Every other case applies minBrake as a
        // light drag.
        foreach (WheelCollider wheel in wColAll)
        {
            if (inputTorque < 0)
            {
                if (carSpeedKPH > 0)
                {
                    wheel.brakeTorque = maxBrake;
                }
                else
                {
                    wheel.brakeTorque = minBrake;
                }
            }
            if (inputTorque > 0)
            {
                if (carSpeedKPH < 0)
                {
                    wheel.brakeTorque = maxBrake;
                }
                else
                {
                    wheel.brakeTorque = minBrake;
                }
            }
            if (inputTorque == 0)
            {
                wheel.brakeTorque = minBrake;
            }
        }
        #endregion
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.name == "head")
        {
            
        }
    }

    public void OnTriggerExit(Collider other)
    {
    }

    public void setSupport()
    {
        if (isConnected == false)
        {
            Vector3 supportPos = support.transform.localPosition;
            // Unhitched, the leg drops 0.01 per step until it reaches supportUpY minus
            // supportLength; hitched, it rises 0.01 per step back up to supportUpY.
            if (supportPos.y>supportUpY-supportLength)
            {
                supportStartPos.y -= 0.01f;
            }
        }
        else
        {
            if (support.transform.localPosition.y<supportUpY)
            {
                supportStartPos.y += 0.01f;
            }
        }
        support.transform.localPosition = supportStartPos;
    }

    public void CalculateStiffness()
    {
        Vector3 localVel = transform.InverseTransformDirection(rigidbody.velocity);
        // Speed comes from the first wheel only: rpm times circumference (2·3.14·radius) gives
        // metres per minute, then times 60 and divided by 1000 gives km/h, so 100 rpm on a 0.5
        // radius wheel is about 18.8 km/h.
        carSpeedKPH = wColAll[0].rpm * wColAll[0].radius * 2 * 3.14f * 60 / 1000;
        // sqrVel is the squared sideways speed in the trailer's own frame and forSqrVel the
        // squared forward speed, so neither is ever negative.
        var sqrVel = localVel.x * localVel.x;
        var forSqrVel = localVel.z * localVel.z;
        //Sideway friction
        if (Mathf.Abs(carSpeedKPH) < 15 && Mathf.Abs(sqrVel) < 2)
        {
            // Below 15 km/h with little sideways slide, grip rises as speed falls: at 10 km/h the
            // extremum is 250 and the asymptote 125. At exactly zero both get fixed values so
            // nothing divides by zero.
            if (carSpeedKPH != 0)
            {
                wfcS.extremumValue = 2500 / Mathf.Abs(carSpeedKPH);
                wfcS.asymptoteValue = (2500 / Mathf.Abs(carSpeedKPH)) / 2;
            }
            else if (carSpeedKPH == 0)
            {
                wfcS.extremumValue = 2500;
                wfcS.asymptoteValue = 1250;
            }
        }
        else
        {
            // Otherwise grip falls with the squared sideways speed, clamped between zero and the
            // configured peak: with extremum 300 and 10 m/s sideways, sqrVel is 100, giving 200
            // and an asymptote of 100.
            wfcS.extremumValue = Mathf.Clamp(frictionSidewaysExtremumValue - sqrVel, 0, frictionSidewaysExtremumValue);
            wfcS.asymptoteValue = Mathf.Clamp(frictionSidewaysExtremumValue / 2 - sqrVel / 2, 0, frictionSidewaysExtremumValue / 2);
        }

        //Forward friction

        if (Mathf.Abs(forSqrVel) < 1 && inputTorque == 0)
        {
            // Nearly stopped with no input, forward grip is set high so the trailer does not
            // creep.
            wfcF.extremumValue = 2500;
            wfcF.asymptoteValue = 1250;
        }
        else
        {
            wfcF.extremumValue = Mathf.Clamp(frictionForwardExtremumValue - sqrVel, 0, frictionForwardExtremumValue);
            wfcF.asymptoteValue = Mathf.Clamp(frictionForwardExtremumValue / 2 - sqrVel / 2, 0, frictionForwardExtremumValue / 2);
        }

        #region minimumValue
        //Minimal friction
        if (wfcF.extremumValue < frictionForwardMinValue)
        {
            // These floors stop the clamps from reaching zero grip: each extremum stays at or
            // above its configured minimum and each asymptote at or above half of it, for both
            // curves.
            wfcF.extremumValue = frictionForwardMinValue;
        }
        if (wfcF.asymptoteValue < frictionForwardMinValue / 2)
        {
            wfcF.asymptoteValue = frictionForwardMinValue / 2;
        }

        if (wfcS.extremumValue < frictionSidewaysMinValue)
        {
            wfcS.extremumValue = frictionSidewaysMinValue;
        }
        if (wfcS.asymptoteValue < frictionSidewaysMinValue / 2)
        {
            wfcS.asymptoteValue = frictionSidewaysMinValue / 2;
        }

        #endregion
        #region wheel friction change

        // WheelFrictionCurve is a struct, so each wheel receives its own copy of the two curves.
        foreach (WheelCollider wheel in wColAll)
        {
            wheel.forwardFriction = wfcF;
            wheel.sidewaysFriction = wfcS;
        }
        #endregion
    }

    public void SetupWheelFrictionCurve()
    {
        // Both curves start the same, with peak grip 300 at slip 1 falling to 150 at slip 2 and
        // stiffness 1; CalculateStiffness later changes only their extremum and asymptote values.
        wfcF = new WheelFrictionCurve();
        wfcF.extremumSlip = 1f;
        wfcF.extremumValue = 300f;
        wfcF.asymptoteSlip = 2f;
        wfcF.asymptoteValue = 150f;
        wfcF.stiffness = 1f;

        wfcS = new WheelFrictionCurve();
        wfcS.extremumSlip = 1f;
        wfcS.extremumValue = 300f;
        wfcS.asymptoteSlip = 2f;
        wfcS.asymptoteValue = 150f;
        wfcS.stiffness = 1f;
    }
}
