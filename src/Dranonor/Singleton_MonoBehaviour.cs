/*
 * Generic base that keeps one live instance of a MonoBehaviour type. Instance looks up an existing
 * object of T the first time it is read. If none exists, it creates a GameObject with T and passes
 * it to GameManager.Set, which moves it into the manager scene. Awake destroys any duplicate, and
 * OnDestroy clears the cached reference so the next read searches again.
 */
using UnityEngine;

namespace Dranonor{
    
    public abstract class Singleton_MonoBehaviour<T>: MonoBehaviour where T : MonoBehaviour{

        // インスタンスを保持する変数
        private static T _instance;

        public static T Instance{
        get{
                    // インスタンス変数が空（初期状態）
            if (null == _instance){

                        // T型でインスタンスを探す
                _instance = (T)FindObjectOfType(typeof(T));

                            // もし見つからないなら新しくインスタンスを生成してそれを返す
                if (_instance == null){
                    // The created GameObject is named after the type.
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    GameManager.Set(_instance.gameObject);
                }
            }

            return _instance;
        }
    }

        // mb関係なく、Awakeでチェックは実行可能
        public virtual void Awake(){
            // The result of the check is not used here. A duplicate has already had its GameObject
            // queued for destruction.
            CheckInstance();
        }

        private bool CheckInstance(){
            // If nothing is cached yet, reading Instance first looks one up, and the lookup may
            // return this object.
            if (this == Instance){
                return true;
            }

            Debug.Log("シングルトン重複：" + name + "：削除");
            Destroy(gameObject);
            return false;
            
        }

        private void OnDestroy(){
            // Only the cached instance clears the reference, so destroying a duplicate leaves the
            // original in place.
            if(this == _instance){
                _instance = null;
            }
        }
    }
}
