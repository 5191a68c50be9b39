// The host's part that Unity plays for these scripts: registers the scenes, loads the one named on
// the command line (Splash when none), steps about ten seconds of game time as fast as it can and
// prints what the game logs. It exits with 1 when the game logged an error.
using UnityEngine;
using UnityEngine.SceneManagement;

int errors = 0;
Application.logMessageReceived += (condition, stackTrace, type) => errors += type == LogType.Error ? 1 : 0;
Scenes.Register();
SceneManager.LoadScene(args.Length > 0 ? args[0] : "Splash");
Engine.Run(10);
return errors == 0 ? 0 : 1;
