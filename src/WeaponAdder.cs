/*
 * At Start, logs the inventory save folder path built from Application.dataPath, then checks
 * whether that folder exists and logs one of two fixed messages depending on the result.
 */
using System.IO;
using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;

public class WeaponAdder : MonoBehaviour
{
    public InventoryItem item;
    public Inventory inventory;

    /// <summary>
    /// The folder constant starts and ends with a slash so it can be appended straight to
    /// Application.dataPath.
    /// </summary>
    protected const string _saveFolderName = "/ClunkyData/InventoryEngine/";
    protected const string _saveFileExtension = ".inventory";

    void Start()
    {
        Debug.Log("sciezka to: " + Application.dataPath + _saveFolderName);
        if (!Directory.Exists(Application.dataPath + _saveFolderName ))
        {
            Debug.Log("duda to chuj" );
            return;
        }
        else
        {
            Debug.Log("a kaczynski jeszcze wiekszy");


        }
    
    
       
    }

}
