/*
 * Handler for a button's Click event, given the sending object.
 */
using UnityEngine;

public delegate void OnClickHandler(GameObject sender);
