/*
 * Builds the scene named by the first argument, drives it through EngineHost and prints what
 * results. The decal run sends one click, then reports the placed decal's vertex bounds, triangle
 * count, UVs and position. The menu run reads the free-money button, waits for it, fires its
 * handler and then a small-pack purchase, and prints the player's coins around each step.
 */
using System;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using ZombieKiller;

namespace Example
{
    /// <summary>
    /// The project's start: plays the engine's part for one scene, chosen by the first argument.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] pArgs)
        {
            string scene = pArgs.Length > 0 ? pArgs[0] : "decals";
            switch (scene)
            {
                case "decals":
                    // A second argument that is not an integer makes int.Parse throw; without one
                    // the thread count is 0.
                    RunDecals(pArgs.Length > 1 ? int.Parse(pArgs[1]) : 0);
                    return 0;
                case "menu":
                    RunMenu();
                    return 0;
                default:
                    Console.WriteLine("Scenes: decals [threadCount], menu");
                    return 1;
            }
        }

        private static void RunDecals(int pThreadCount)
        {
            DecalScene.Build(pThreadCount);
            Console.WriteLine("Decal scene, threadCount " + pThreadCount + ": left click near the middle of the screen, on the plane");
            EngineHost.Click(new Vector3(430, 320, 0));
            GameObject decal = DecalScene.WaitForDecal(200);
            if (decal == null)
            {
                Console.WriteLine("No decal was placed.");
                return;
            }
            Mesh mesh = decal.GetComponent<MeshFilter>().sharedMesh;
            Vector3[] vertices = mesh.vertices;
            // Seeding min and max with the first vertex needs a non-empty mesh, or this throws.
            // The loop then widens them per axis: vertices (0, 0, 0) and (1, -2, 3) give bounds
            // (0, -2, 0) to (1, 0, 3).
            Vector3 min = vertices[0];
            Vector3 max = vertices[0];
            foreach (Vector3 v in vertices)
            {
                min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
            }
            // Triangles are counted from submesh 0 alone, at three indices each, so 12 indices
            // print as 4.
            Console.WriteLine("Decal placed at frame " + Time.frameCount + ": " + vertices.Length + " vertices, "
                + mesh.GetIndices(0).Length / 3 + " triangles, bounds " + min + " to " + max + ", lifted to " + decal.transform.position);
            Vector2[] uv = mesh.uv;
            // Reading the first and last UV throws when the decal mesh has none.
            Console.WriteLine("UVs: " + uv.Length + ", first " + uv[0] + ", last " + uv[uv.Length - 1]);
        }
    
        private static void RunMenu()
        {
            CFreeMoneyButton freeMoney = MenuScene.Build();
            Button button = freeMoney.GetComponent<Button>();
            // GameObject.Find returns only active objects, so an inactive or missing RewardText
            // ends the run with a NullReferenceException here.
            Console.WriteLine("Menu scene: free-money button shows \"" + GameObject.Find("RewardText").GetComponent<Text>().text + "\", interactable " + button.IsInteractable());
            bool ready = MenuScene.WaitForButton(freeMoney, 120);
            Console.WriteLine("Frame " + Time.frameCount + ": interactable " + ready + ", pulsing " + freeMoney.GetComponent<CScaleAnimationComponent>().ActivatedPulse());
            Console.WriteLine("Coins before: " + CSingleton<CZombieKiller>.Instance.GetPlayerData().coins);
            // The handler is called directly rather than through the Button, so it runs whether or
            // not the button is interactable.
            freeMoney.OnClickFreeMoneyButton();
            // Find skips inactive objects, so the effect part prints True when the effect is on
            // and, through ?., nothing when it is off or absent.
            Console.WriteLine("Coins after: " + CSingleton<CZombieKiller>.Instance.GetPlayerData().coins
                + ", bonus effect active " + GameObject.Find("bonusForVideoEffect")?.activeSelf
                + ", button interactable " + button.IsInteractable()
                + ", saved views \"" + PlayerPrefs.GetString("gunSelectRewAds", "") + "\"");

            Console.WriteLine("Buying the small pack in the store:");
            GameObject.Find("CGooglePlayInAppBilling").GetComponent<CGooglePlayInAppBilling>().BuySmallPack();
            EngineHost.RunFrame();
            Console.WriteLine("Coins after the purchase: " + CSingleton<CZombieKiller>.Instance.GetPlayerData().coins);
        }
    }
}
