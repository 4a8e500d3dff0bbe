/*
 * Shows a ten-row leaderboard panel built from NGUI labels, filling rows from ScoreManager's
 * leaderboard and, when given a row index, letting the player type a name for that row. Awake
 * clones the first row of each label list nine times, spaced downward, and Start hides the panel.
 * SetVisible hides the calling panel and opens the board read-only, while myStart with a
 * non-negative index places the input field over that row's name. back saves the typed name, then
 * returns either to the game-over lose flow or to the panel that opened it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Assets.ResourcesPerso.Scripts.UI
{
    public class UILeaderboard : Singleton<UILeaderboard>
    {
        /// <summary>
        /// Vertical step per row along the panel's up axis; clone i sits at the first row plus
        /// -0.16*(i+1)*up, so the tenth row is 1.44 units below the first.
        /// </summary>
        const float ESPACE_DIPLAY = -0.16f;

        public List<UILabel> scores;
        public List<UILabel> names;
        public List<UILabel> number;

        public GameObject UIGameOverNGUI;

        public UIInput input;

        /// <summary>
        /// Row being edited, or -1 when the board is only viewed; back reads it to decide whether
        /// to save a name.
        /// </summary>
        int currentIndexModified;

        /// <summary>
        /// Set only by SetVisible and reshown by back when the game is not in the Lose state.
        /// </summary>
        GameObject UIPrevious;

        void Awake()
        {
            base.Awake();

            // Each list starts with one inspector-assigned label; nine clones bring each to the
            // ten rows myStart fills.
            for (int i = 0; i < 9; i++)
            {
                GameObject go = Instantiate(scores[0].gameObject);
                go.transform.parent = scores[0].transform.parent;
                go.transform.localScale = scores[0].transform.localScale;
                go.transform.position = scores[0].transform.position + ESPACE_DIPLAY* (i + 1)*transform.up;
                go.transform.rotation = scores[0].transform.rotation;
                scores.Add(go.GetComponent<UILabel>());

                go = Instantiate(names[0].gameObject);
                go.transform.parent = names[0].transform.parent;
                go.transform.localScale = names[0].transform.localScale;
                go.transform.position = names[0].transform.position + ESPACE_DIPLAY * (i + 1) * transform.up;
                go.transform.rotation = scores[0].transform.rotation;
                names.Add(go.GetComponent<UILabel>());

                go = Instantiate(number[0].gameObject);
                go.transform.parent = number[0].transform.parent;
                go.transform.localScale = number[0].transform.localScale;
                go.transform.position = number[0].transform.position + ESPACE_DIPLAY * (i + 1) * transform.up;
                go.transform.rotation = scores[0].transform.rotation;
                number.Add(go.GetComponent<UILabel>());
            }
        }

        void Start()
        {
            gameObject.SetActive(false);
        
        }


        public void SetVisible(GameObject UIOrigine)
        {
            AudioManager._this.PlaySound(AudioManager._this.bipMenu, 1.0f);
            UIPrevious = UIOrigine;
            UIPrevious.SetActive(false);
            myStart(-1);
        }
        public void myStart(int index)
        {
            gameObject.SetActive(true);
        
            // Indexes entries 0 to 9, so GetLeaderboard must return at least ten scores.
            for (int i = 0; i < 10; i++)
            {
                ScoreManager.OneGameScore score = Singleton<ScoreManager>.Instance.GetLeaderboard()[i];
                scores[i].text = score.GetScore().ToString();
                names[i].text = score.mName;
                number[i].text = (i + 1).ToString();
            }

            if (index >= 0)
            {
                Vector3 dest = input.transform.localPosition;
                dest.y = names[index].transform.localPosition.y;
                input.transform.localPosition = dest;
                // The row's name label is hidden so the input field shows in its place at the same
                // height.
                names[index].gameObject.SetActive(false);
                // Prefills the input with the name stored by the last back call.
                if (PlayerPrefs.HasKey("lastNameSaved"))
                    input.GetComponentInChildren<UIInput>().value = PlayerPrefs.GetString("lastNameSaved", "AAA");
                input.gameObject.SetActive(true);
            }
            else
            {
                input.gameObject.SetActive(false);
            }
            currentIndexModified = index;

        }
        public void back()
        {
            AudioManager._this.PlaySound(AudioManager._this.bipMenu, 1.0f);

            if (currentIndexModified >= 0)
            {
                ScoreManager.OneGameScore score = Singleton<ScoreManager>.Instance.GetLeaderboard()[currentIndexModified];
                // The typed name is kept in PlayerPrefs for the next prefill, then written back
                // through OverrideLeaderboard.
                score.mName = input.GetComponentInChildren<UILabel>().text;
                PlayerPrefs.SetString("lastNameSaved", score.mName);
                Singleton<ScoreManager>.Instance.OverrideLeaderboard(currentIndexModified, score);
        
                names[currentIndexModified].gameObject.SetActive(true);
            }
            else print("nothing to register");
            gameObject.SetActive(false);
            // After a loss, control goes to LoseAction instead of reopening the previous panel.
            if (Singleton<UIGameOver>.Instance.currentState == UIGameOver.State.Lose)
            {
                Singleton<UIGameOver>.Instance.LoseAction();
            }
            else
            {
                UIPrevious.SetActive(true);
            }
        }
    }
}
