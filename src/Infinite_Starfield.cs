/*
 * Draws starsMax particles as stars kept within starDistance of the main camera. Start scatters
 * them inside that sphere. StarPosition moves any star that falls too far behind back onto the
 * sphere's surface, and shrinks stars that come very close. It runs again only while
 * Camera_move.Speed is nonzero.
 */
using UnityEngine;

public class Infinite_Starfield : MonoBehaviour {

	
        public int starsMax = 100;
        public float starSize = 1.0f;
        public float starDistance = 10.0f;
        public float starClipDistance = 1.0f;
        public Color _Colors = new Color(0.8f, 0.8f, 1f, 0.8f);
     
        private Transform tx;
        ParticleSystem.Particle[] points;
        float starDistanceSqr;
        float starClipDistanceSqr;
        private ParticleSystem ps;
     
        // Use this for initialization
        void Start () {
            tx = Camera.main.transform;
            // Squared distances are kept so that each frame's checks avoid a square root.
            starDistanceSqr = starDistance * starDistance;
            starClipDistanceSqr = starClipDistance * starClipDistance;
            ps = GetComponent<ParticleSystem>();
            points = new ParticleSystem.Particle[starsMax];
            for (int i = 0; i < starsMax; i++) {
                points[i].position = Random.insideUnitSphere * starDistance + tx.position;
                points[i].startColor = _Colors;
                points[i].startSize = starSize;
            }

            StarPosition();
        }
     
        // Update is called once per frame
        void Update () {
            if( Camera_move.Speed != 0 ){
                StarPosition();
            }
        }
     
        void StarPosition (){
            for (int i = 0; i < starsMax; i++) {
                float sqrDist = (points[i].position - tx.position).sqrMagnitude;
                
                
                    if (sqrDist > starDistanceSqr) {
                        // Normalizing puts a respawned star exactly on the sphere's surface rather
                        // than anywhere inside it.
                        points[i].position = Random.insideUnitSphere.normalized * starDistance + tx.position;
                        points[i].startSize = starSize;
                    }
     
                    if (sqrDist <= starClipDistanceSqr) {
                        // Size scales with the squared distance ratio. With clip distance 1, a
                        // star 0.5 away has sqrDist 0.25 and is drawn at a quarter of starSize.
                        float percDist = sqrDist / starClipDistanceSqr;
                        points[i].startSize = percDist * starSize;
                    }
            }
            ps.SetParticles(points, points.Length);
        }
        
            
    
}
