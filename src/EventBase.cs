/*
 * Empty base class with no fields or methods, only a type to derive from.
 */
using UnityEngine;

public class EventBase
{

}
