using SolvoTix;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The host's part for the decal scene: a main camera over a primitive plane, a CDecalManager
    /// and an ObtariaTesting that holds it, with their serialized fields set before they wake.
    /// </summary>
    public static class DecalScene
    {
        public static void Build(int pThreadCount)
        {
            Screen.SetResolution(800, 600, false);
            GameObject camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
            camera.transform.position = new Vector3(0, 4, -4);
            camera.transform.rotation = Quaternion.Euler(45, 0, 0);

            GameObject.CreatePrimitive(PrimitiveType.Plane);

            GameObject managerObject = new GameObject("Decal Manager");
            managerObject.SetActive(false);
            CDecalManager manager = managerObject.AddComponent<CDecalManager>();
            EngineHost.SetField(manager, "threadCount", pThreadCount);
            managerObject.SetActive(true);

            GameObject testerObject = new GameObject("Obtaria Testing");
            testerObject.SetActive(false);
            ObtariaTesting tester = testerObject.AddComponent<ObtariaTesting>();
            tester.dm = manager;
            tester.m = new Material { name = "Decal Material" };
            testerObject.SetActive(true);
        }

        /// <summary>Runs frames until the decal is placed, at most pMaxFrames.</summary>
        public static GameObject WaitForDecal(int pMaxFrames)
        {
            for (int i = 0; i < pMaxFrames && GameObject.Find("Decal") == null; i++)
            {
                EngineHost.RunFrame();
                System.Threading.Thread.Sleep(i == 0 ? 0 : 5);
            }
            return GameObject.Find("Decal");
        }
    }
}
