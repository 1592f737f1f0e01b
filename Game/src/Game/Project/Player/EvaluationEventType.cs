/*
 * Holds one event id, 1, for showing the evaluation.
 */
using UnityEngine;

namespace Game.Project.Player
{
	public static class EvaluationEventType
    {
        public const int ShowEvaluation = 1;
	}
}
