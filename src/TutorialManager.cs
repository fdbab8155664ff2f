/*
 * Adds no members and uses the TutorialManagerBase behaviour unchanged.
 */
using UnityEngine;

public class TutorialManager : TutorialManagerBase
{
}
