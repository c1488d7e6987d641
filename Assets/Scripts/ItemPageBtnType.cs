/*
 * Lists item page button kinds: Confirm, PerviousPage and NextPage.
 */
using UnityEngine;

public enum ItemPageBtnType{
	Confirm, PerviousPage, NextPage
}
