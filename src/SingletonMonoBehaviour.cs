/*
 * Gives a MonoBehaviour subclass one static instance. Instance looks it up with FindObjectOfType
 * on first use and logs an error when none exists. Awake claims the slot for the first component
 * and destroys later duplicates.
 */
using System;
using UnityEngine;

/**********************************************
 **
 ** 使い方 :
 **       Class ClassName -> SingletonMonoBehaviour<ClassName>
 **       シングルトンにしたいクラス名と継承するシングルトンのクラス名が同じでなければならない.
 **
***********************************************/

public abstract class SingletonMonoBehaviour<T> : MonoBehaviour
    where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                Type type = typeof(T);
                instance = (T)FindObjectOfType(type);
                if (instance == null)
                {
                    Debug.LogError(type + " をアタッチしているGameObjectはありません. （これが出る可能性：Residentシーン以外からの起動）");
                }
            }

            return instance;
        }
    }

    protected virtual void Awake()
    {
        CheckInstance();
    }

    protected bool CheckInstance()
    {
        if (instance == null)
        {
            // If T is not the deriving class, this cast gives null.
            instance = this as T;
            return true;
        }
        else if (Instance == this)
        {
            return true;
        }

        // Only the duplicate component is destroyed, not its GameObject.
        Destroy(this);
        return false;
    }
}
