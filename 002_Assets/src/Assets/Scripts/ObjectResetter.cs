/*
 * Uses AbstractResetter's behaviour unchanged, giving objects a plain resetter component.
 */
using UnityEngine;

public class ObjectResetter : AbstractResetter {
}
