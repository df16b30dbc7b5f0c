/*
 * Serializable data containers for the inspector, with no logic of their own. Each
 * StageAnimalArray holds a list of entries pairing a wait time with an enemy type. Each
 * StageObjectArray holds a list of objects, each with a position, a scale and an object type.
 */
using System;
using UnityEngine;

public class StageMng : MonoBehaviour
{
    [SerializeField]
    public StageAnimalArray[] StageAnimalId;

    [SerializeField]
    public StageObjectArray[] StageObjectId;

    [Serializable]
    public class StageAnimal
    {
        public float WaitTime;
        public GameMnrg.AnimalType EnemyType;
    }
    [Serializable]
    public class StageAnimalArray
    {
        public StageAnimal[] Contents;
    }

    [Serializable]
    public class StageObject
    {
        public Vector3 Pos;
        public Vector3 Scl;
        public GameMnrg.ObjType ObjType;

    }
    [Serializable]
    public class StageObjectArray
    {
        public StageObject[] Contents;
    }
}
