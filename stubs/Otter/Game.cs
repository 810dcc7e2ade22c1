// Stand-in for the Otter engine: Game, written from BubbleGame's calls.
// No window: Start runs 1/60 s frames back to back from a script on standard input
// (wait N, down KEY, up KEY, press KEY, dump, quit; the end of input quits).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Otter
{
    public class Game
    {
        internal static Game Instance;

        public int Width;
        public int Height;
        public Coroutine Coroutine = new Coroutine();
        public Input Input = new Input();

        List<Scene> scenes = new List<Scene>();
        List<Action> sceneChanges = new List<Action>();
        List<Session> sessions = new List<Session>();
        int frame;
        bool closing;
        Scene shownScene;

        /// <summary>
        /// The title is ignored in this stub, whereas Otter shows it as the window's title.
        /// </summary>
        public Game(string title, int width, int height)
        {
            Width = width;
            Height = height;
            Instance = this;
        }

        public int HalfWidth
        {
            get { return Width / 2; }
        }

        // The top of the scene stack, or null.
        public Scene Scene
        {
            get { return scenes.Count == 0 ? null : scenes[scenes.Count - 1]; }
        }

        public T GetScene<T>() where T : Scene
        {
            return Scene as T;
        }

        // AddScene, RemoveScene and SwitchScene are applied between frames.
        public void AddScene(Scene scene)
        {
            sceneChanges.Add(() => Push(scene));
        }

        public void RemoveScene()
        {
            sceneChanges.Add(Pop);
        }

        public void SwitchScene(Scene scene)
        {
            sceneChanges.Add(() => { Pop(); Push(scene); });
        }

        public Session AddSession(string name)
        {
            Session session = new Session(name);
            sessions.Add(session);
            return session;
        }

        /// <summary>
        /// Here it only sets the flag that ends Start's script loop at its next check, whereas
        /// Otter also closes the game window.
        /// </summary>
        public void Close()
        {
            closing = true;
        }

        // Pushes scene (if not null) and runs the script; calling it again continues from the same state.
        public void Start(Scene scene = null)
        {
            closing = false;
            if (scene != null) AddScene(scene);
            ApplySceneChanges();
            string line;
            while (!closing && (line = Console.In.ReadLine()) != null)
            {
                string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0) continue;
                switch (words[0])
                {
                    case "wait":
                        for (int i = int.Parse(words[1]); i > 0 && !closing; i--) RunFrame();
                        break;
                    case "down":
                        Input.SetKey(Enum.Parse<Key>(words[1]), true);
                        break;
                    case "up":
                        Input.SetKey(Enum.Parse<Key>(words[1]), false);
                        break;
                    case "press":
                        Input.SetKey(Enum.Parse<Key>(words[1]), true);
                        RunFrame();
                        Input.SetKey(Enum.Parse<Key>(words[1]), false);
                        break;
                    case "dump":
                        Dump();
                        break;
                    case "quit":
                        closing = true;
                        break;
                }
            }
        }

        void RunFrame()
        {
            Input.Update();
            foreach (Session session in sessions) session.Controller.Update();
            Coroutine.Update();
            if (Scene != null) Scene.UpdateFrame();
            frame++;
            ApplySceneChanges();
        }

        void Push(Scene scene)
        {
            scenes.Add(scene);
            scene.UpdateLists();
            scene.Begin();
            foreach (Entity e in scene.Entities.ToArray()) e.SceneBegin();
            scene.UpdateLists();
        }

        void Pop()
        {
            Scene scene = Scene;
            if (scene == null) return;
            scenes.RemoveAt(scenes.Count - 1);
            scene.End();
            foreach (Entity e in scene.Entities.ToArray()) e.SceneEnd();
        }

        void ApplySceneChanges()
        {
            while (sceneChanges.Count > 0)
            {
                Action change = sceneChanges[0];
                sceneChanges.RemoveAt(0);
                change();
            }
            if (Scene == shownScene) return;
            shownScene = Scene;
            Console.WriteLine("frame " + frame + ": scene " + (Scene == null ? "none" : Scene.GetType().Name));
        }

        // The scene's name, then per entity: type name, X, Y, anim=<current animation> per Spritemap, text="<string>" per Text.
        void Dump()
        {
            if (Scene == null)
            {
                Console.WriteLine("scene none");
                return;
            }
            Console.WriteLine("scene " + Scene.GetType().Name);
            foreach (Entity e in Scene.Entities)
            {
                string line = e.GetType().Name + " " + e.X.ToString(CultureInfo.InvariantCulture) + " " + e.Y.ToString(CultureInfo.InvariantCulture);
                foreach (Graphic g in e.Graphics)
                {
                    if (g is Spritemap<string> sprite) line += " anim=" + sprite.CurrentAnim;
                    if (g is Text text) line += " text=\"" + text.String + "\"";
                }
                Console.WriteLine(line);
            }
        }
    }
}
