/*
 * Declares a void callback type that receives a CEvent argument.
 */
using UnityEngine;

public delegate void DataEventHandlerFunction(CEvent e);
