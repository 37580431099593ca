using UnityEngine;

/// <summary>
/// The challenge's stars, one child each.
/// </summary>
public class GradeStar : MonoBehaviour
{
    /// <summary>
    /// Shows as many stars as the grade: 3 minus the combo stops, at least 1, and none once a
    /// defeat has set the grade to 0.
    /// </summary>
    public void GradeStarDetect()
    {
        int grade = GameController.Instance.challengeGrade == 0 ? 0 : Mathf.Max(1, 3 - GameController.Instance.comboStopNumber);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.SetActive(i < grade);
        }
    }
}
