/*
 * Declares an empty class with no fields or methods.
 */
using CommonLibrary.Utils;
using UnityEngine;


public class PlayerDataManager {
     
}
