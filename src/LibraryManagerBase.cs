/*
 * Reports Scene.Library as the scene identity of the library screen.
 */
using UnityEngine;

public class LibraryManagerBase : SceneBase 
{
    public override Scene Scene { get { return Scene.Library; } }
}
