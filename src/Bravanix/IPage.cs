/*
 * Contract for showing a page chosen by its integer index.
 */
using UnityEngine;

namespace Bravanix
{
    public interface IPage
    {
        void ShowPage(int index);
    }
}
