/*
 * Synchronizes a player ship over Photon. The owner streams its position, an optional rotation and
 * its current speed level, and other clients smooth toward those values. On remote copies, Update
 * ramps a local speed toward the received level and pushes the target position forward with it.
 * This keeps the ship moving between network updates.
 */
using UnityEngine;

public class NetScript : Photon.MonoBehaviour
{
    private Vector3 position;
    private Quaternion rotation;
    public byte cspeed;
    byte zacspeed;
    float sped;
    Transform tr;
    public int SendRate = 10;
    public int SendSerializeRate = 10;
    public bool SendRotation = true;
    public float lerpSmooth = 5f;

    void Start()
    {
        if (!photonView.isMine)
        {
            PhotonNetwork.sendRate = SendRate;
            PhotonNetwork.sendRateOnSerialize = SendSerializeRate;
        }
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        // The reader must pull values in the same order the writer pushed them, so SendRotation
        // has to match on both ends or the casts read the wrong values.
        if (stream.isWriting)
        {
            //We own this player: send the others our data
            stream.SendNext(transform.position);
            if (SendRotation)
            {
                stream.SendNext(transform.rotation);
            }
            stream.SendNext((byte)Camera_move.setSpeed);
        }
        else
        {
            //Network player, receive data
            position = (Vector3)stream.ReceiveNext();
            if (SendRotation)
            {
                rotation = (Quaternion)stream.ReceiveNext();
            }
            cspeed = (byte)stream.ReceiveNext();
        }
    }

    void Update()
    {
        if (!photonView.isMine)
        {
            // While the reached level (zacspeed) lags the received one (cspeed), sped changes by
            // 0.2 per second and snaps to the stop, low or high value once it crosses it. For
            // example, going from 0 to 1, sped climbs from 0 until it reaches Main_menu.lowspeed,
            // and then zacspeed becomes 1.
            if (cspeed != zacspeed)
            {
                if (cspeed == 0 && zacspeed > 0) { sped -= 0.2f * Time.deltaTime; if (sped <= 0.0f) { zacspeed = cspeed; sped = 0.0f; } }

                if (cspeed == 1 && zacspeed == 0) { sped += 0.2f * Time.deltaTime; if (sped >= Main_menu.lowspeed) { zacspeed = cspeed; sped = Main_menu.lowspeed; } }
                if (cspeed == 1 && zacspeed == 2) { sped -= 0.2f * Time.deltaTime; if (sped <= Main_menu.lowspeed) { zacspeed = cspeed; sped = Main_menu.lowspeed; } }

                if (cspeed == 2 && zacspeed < 2) { sped += 0.2f * Time.deltaTime; if (sped >= Main_menu.highspeed) { zacspeed = cspeed; sped = Main_menu.highspeed; } }
            }
            // The target is extrapolated along the ship's forward axis, then the transform closes
            // a fraction (deltaTime × lerpSmooth, about 0.08 at 60 fps) of the remaining gap.
            position += transform.forward * sped * (100.0f * Time.deltaTime);
            transform.position = Vector3.Lerp(transform.position, this.position, Time.deltaTime * lerpSmooth);
            if (SendRotation)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * lerpSmooth);
            }
        }
    }
}
