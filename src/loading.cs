/*
 * Puts a random Tips sprite on tipsPnl's Image, then Start runs as a coroutine, waiting 1.5
 * seconds before loading "BigCats". Random.Range's integer upper bound is exclusive, so every
 * index is valid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;




public class loading : MonoBehaviour
{
    [SerializeField]
    public GameObject tipsPnl;
    public Sprite[] Tips;
    IEnumerator Start()
    {
        tipsPnl.SetActive(true);
        showTips();
        yield return new WaitForSeconds(1.5f);
            SceneManager.LoadScene("BigCats");
    }

    void showTips()
    {
        int i = Random.Range(0, Tips.Length);
        tipsPnl.GetComponent<Image>().sprite = Tips[i];
    }
}
