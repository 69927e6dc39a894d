/*
 * Synchronizes a bot ship over Photon the same way as a player ship. The owner sends the speed
 * read from its AickaNet component, and remote copies map that level straight to a fixed velocity
 * instead of ramping it.
 */
using UnityEngine;

public class NetScriptBot : Photon.MonoBehaviour
{
    private Vector3 position;
    private Quaternion rotation;
    public byte cspeed;
    Transform tr;
    AickaNet ain;
    public int SendRate = 10;
    public int SendSerializeRate = 10;
    public bool SendRotation = true;
    public float lerpSmooth = 5f;

    void Start()
    {
        ain = GetComponent<AickaNet>();
        if (!photonView.isMine)
        {
        }
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            //We own this player: send the others our data
            stream.SendNext(transform.position);
            if (SendRotation)
            {
                stream.SendNext(transform.rotation);
            }
            // The reader unboxes this value as a byte, so the type sent here must be exactly byte.
            stream.SendNext(ain.speed);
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

            // Level 1 maps to 0.2 and level 2 to 0.8; any other value stops extrapolation. At 60
            // fps, level 2 adds about 0.8 × 100 × 0.0167 ≈ 1.33 units per frame along forward
            // before the lerp.
            float v = 0;
            if (cspeed == 1) v = 0.2f;
            if (cspeed == 2) v = 0.8f;

            position += transform.forward * (v) * (100.0f * Time.deltaTime);
            transform.position = Vector3.Lerp(transform.position, this.position, Time.deltaTime * lerpSmooth);
            if (SendRotation)
            {
                transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * lerpSmooth);
            }
        }
    }
}
