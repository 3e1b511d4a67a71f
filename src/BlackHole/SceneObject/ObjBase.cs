/*
 * Manages a consumable scene prop that a hole can swallow. On enable it resets its physics, loads
 * its Props data by an ID taken from its name, and adds that data's score to the scene-wide total.
 * AttractByHole pulls the body toward a point below the hole each tick until it sinks far enough,
 * then hides it and, in battle scenes, schedules a restore after respawnWaitTime. Hiding acts on
 * the children collected in Awake rather than on the GameObject itself. SetTransparent swaps
 * renderer materials and builds its material lists on its first call.
 */
using BlackHole.Managers;
using BlackHole.Tools;
using DalneNor.Base;
using QFramework;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace BlackHole.SceneObject
{ 
    public class ObjBase : MonoBehaviour
    {
        /// <summary>
        /// Measured in seconds; the respawn coroutine waits this long before calling RespawnObj.
        /// </summary>
        protected float respawnWaitTime = 60f; // Wait time to respawn

        [SerializeField]
        protected string objectID;
        protected Props objectData;
        /// <summary>
        /// World-space height of the collider bounds, read on each enable; it sets both the sink
        /// target and the despawn depth.
        /// </summary>
        protected float objectHeight;
        protected Vector3 originPos;
        private List<Material> m_mats;
        private List<Transform> m_matObjs;
        /// <summary>
        /// Holds only the children active when Awake runs; these are the ones hidden and shown
        /// again, so a child inactive at that moment is never shown by RespawnObj.
        /// </summary>
        private List<Transform> m_childObjs;
        private Collider m_collider;
        private Rigidbody m_rigidbody;
        private Material m_tempMat;
        private Material m_transMat;
        private int m_childCount;

        protected virtual void Awake()
        {
            m_collider = GetComponent<Collider>();
            m_rigidbody = GetComponent<Rigidbody>();

            //get all the active children
            m_childObjs = new List<Transform>();
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeInHierarchy)
                {
                    m_childObjs.Add(transform.GetChild(i));
                }
            }

            // Local position at Awake, restored on every respawn.
            originPos = transform.localPosition;
            ExtractObjectID();
        }

        protected virtual void OnEnable()
        {
            // Runs on every enable, so each enable adds this object's score to the scene total
            // again.
            InitializeObject();
        }

        /// <summary>
        /// Extract the object ID from the object name
        /// </summary>
        private void ExtractObjectID()
        {
            if (gameObject.name.Contains("_"))
            {
                string[] nameParts = gameObject.name.Split('_');
                // GetUpperBound(0) is the last index, so the ID is the text after the last
                // underscore: "Rock_Big_1002" gives "1002".
                objectID = nameParts[nameParts.GetUpperBound(0)];
            }
            else
            {
                objectID = gameObject.name;
            }
        }

        /// <summary>
        /// Initialize the object data
        /// </summary>
        protected virtual void InitializeObject() 
        {
            // A trigger collider plus a kinematic body leaves the object static until
            // AttractByHole releases it.
            m_collider.enabled = true;
            m_collider.isTrigger = true;
            m_rigidbody.isKinematic = true;
            m_rigidbody.velocity = Vector3.zero;
            objectHeight = m_collider.bounds.size.y;
            // The ID must already be set; Awake runs ExtractObjectID before the OnEnable that
            // reaches here.
            objectData = JsonTools.LoadJsonData<Props>(objectID);
            gameObject.tag = "Consumable";
            SubmitObjectScore();
        }

        protected virtual void SubmitObjectScore()
        {
            // Running total of every registered object's score; single mode divides the player's
            // total by it to get the eaten share.
            Singleton<HDDZZ_DataManager>.Instance.SceneObjsScorCount += objectData.Score;
        }
        #region Get Data
        public virtual Props GetObjectData() { return objectData; }
        #endregion

        /// <summary>
        /// Attract the object into the hole. 
        /// Disable the object when it's below a certain height
        /// </summary>
        /// <param name="holeTransform"></param>
        public virtual void AttractByHole(Transform holeTransform)
        {
            // Turning kinematic off lets the force below move the body.
            m_rigidbody.isKinematic = false;
            // Example: a height of 2 puts the target at y -4, below the hole.
            float suckDestinationY = -objectHeight - 2;

            // Repeat(-1) keeps the event running each tick until the dispose condition holds.
            this.Repeat(-1)//sticky
                .Event(() => { 
                    Vector3 holeBottom = new Vector3(holeTransform.position.x, suckDestinationY, holeTransform.position.z);
                    Vector3 attractDir = holeBottom - transform.position;
                    // The force scales with both distance and mass, so the pull gives heavy and
                    // light objects the same acceleration and weakens as the object nears the
                    // target.
                    m_rigidbody.AddForceAtPosition(attractDir * m_rigidbody.mass * 100, transform.position);
                })//attract
                .Begin()
                .DisposeWhen(() => transform.position.y < (-objectHeight - 1))//detect
                .OnDisposed(() =>
                {
                    DespawnObj();
                    TimedRespawn();
                });//despawn
        }

        /// <summary>
        /// Disable the object
        /// </summary>
        public virtual void DespawnObj()
        {
            //hide the object but not deactivating it
            for (int i = 0; i < m_childObjs.Count; i++)
            {
                // The root stays active so coroutines started on this component, such as the timed
                // respawn, keep running.
                m_childObjs[i].gameObject.SetActive(false);
            }

            m_collider.enabled = false;
            // Kinematic again so the hidden body stops falling.
            m_rigidbody.isKinematic = true;
        }

        /// <summary>
        /// Respawn the object
        /// </summary>
        protected virtual void RespawnObj()
        {
            //show all the objects again
            for (int i = 0; i < m_childObjs.Count; i++)
            {
                m_childObjs[i].gameObject.SetActive(true);
            }

            m_collider.enabled = true;
            // The body remains kinematic from DespawnObj, so it stays at originPos until it is
            // attracted again.
            m_rigidbody.velocity = Vector3.zero;
            transform.localPosition = originPos;
            gameObject.tag = "Consumable";
        }

        private void OnDestoy()
        {
            StopAllCoroutines();
        }

        protected virtual void TimedRespawn()
        {
            // Outside battle scenes a swallowed object stays hidden.
            if (GarvedexGameKernel.Get<LocalDataMgr>().CurLoadSceneType == SceneType.Battle)
                StartCoroutine(TimedRespawnCoroutine());
        }

        private IEnumerator TimedRespawnCoroutine()
        {
            yield return new WaitForSeconds(respawnWaitTime);
            RespawnObj();
        }

        /// <summary>
        /// 设置为透明状态
        /// </summary>
        /// <param name="isTransparent"></param>
        public virtual void SetTransparent(bool isTransparent)
        {
            // The lists are built once, on the first call, after the shared transparent material
            // is fetched, since InitMatsList checks for it.
            if (null == m_mats || null == m_matObjs)
            {
                InitTransMat();
                InitMatsList();
            }

            // Nothing to swap when no renderer was recorded.
            if (m_mats.Count == 0 || m_matObjs.Count == 0)
                return;

            if (isTransparent)
            {
                for (int i = 0; i < m_childCount; i++)
                {
                    for (int j = 0; j < m_matObjs.Count; j++)
                    {
                        // Every recorded renderer gets the same shared transparent material.
                        m_matObjs[j].GetComponent<Renderer>().material = m_transMat;
                    }
                }
            }
            else//还原
            {
                for (int j = 0; j < m_matObjs.Count; j++)
                {
                    // m_mats and m_matObjs are filled in step, so index j restores each renderer's
                    // own saved material.
                    m_matObjs[j].GetComponent<Renderer>().material = m_mats[j];
                }
            }
        }

        protected virtual void InitMatsList()
        {
            // Counts all children, active or not, unlike the list built in Awake.
            m_childCount = transform.childCount;
            m_mats = new List<Material>(m_childCount);
            m_matObjs = new List<Transform>(m_childCount);
            if (m_childCount > 0)
            {
                for (int i = 0; i < m_childCount; i++)
                {
                    Renderer childRenderer = transform.GetChild(i).GetComponent<Renderer>();
                    // A child is recorded only when it has a renderer and the transparent material
                    // is available; the root below is added either way.
                    if (null == childRenderer || null == m_transMat)
                        continue;
                    // Renderer.material gives the renderer's instance material, which is saved
                    // here for restoring later.
                    m_tempMat = childRenderer.material;
                    m_mats.Add(m_tempMat);
                    m_matObjs.Add(transform.GetChild(i));
                }
            }
            Renderer rootRenderer = transform.GetComponent<Renderer>();
            if (null == rootRenderer)
                return;
            m_mats.Add(rootRenderer.material);
            m_matObjs.Add(transform);
        }

        private void InitTransMat()
        {
            if (null == m_transMat)
            {
                // Fetched once and shared by every swap.
                m_transMat = MonoSingleton<BlackHole.Loader.SceneLoader>.Instance.GetTransMat();
            }
        }
        public string GetObjectId() { return objectID; }
    }
}
