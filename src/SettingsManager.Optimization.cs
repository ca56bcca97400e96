/*
 * At Start, records the shader of each material in AllMats and sets the RCC controller type to
 * mobile. RCCSettings reads RCC_Settings.Instance whenever its cache is null and keeps it.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class SettingsManager : MonoBehaviour
{
    private RCC_Settings RCCSettingsInstance;
    private RCC_Settings RCCSettings
    {
        get
        {
            if(RCCSettingsInstance == null)
            {
                 RCCSettingsInstance = RCC_Settings.Instance;
            }
            return RCCSettingsInstance;
        }
    }

    public Material[] AllMats;

    public Shader OptimizedShader;

    public Shader SemiOptimizedShader;

   List<Shader> OldShaders = new List<Shader>();
    public Terrain TheTerrain;




    void OptimizeShaders()
    {

    }

    void OptimizeTerrain()
    {
       
    }

    private void Start()
    {
        foreach(Material r in AllMats)
        {
            // Entry i of OldShaders pairs with AllMats[i], since both follow the array's order.
            OldShaders.Add(r.shader);
        }
        
        RCC_Settings.Instance.controllerType = RCC_Settings.ControllerType.Mobile;
    }
}
