/*
 * A pair of save and load calls with no parameters or results.
 */
using UnityEngine;

public interface Storage
{
    void save();
    void load();
}
