using System;
using UnityEngine.SceneManagement;

// The start: loads "Splash" as the engine loads its first scene, then carries out one command a
// line from standard input until its end.
Scenes.Register();
SceneManager.LoadSceneAsync("Splash");
SceneManager.Run();
for (string line; (line = Console.ReadLine()) != null;)
{
    Host.Execute(line);
}
