using UnityEngine;

/// <summary>
/// Stores a list of track points; Start and FixedUpdate are overridden to do nothing, so this brain
/// never moves.
/// </summary>
public class TrackFollowerBrain : Brain {
    int Size;
    private Vector2[] trackPointsList = new Vector2[0];
    public Vector2[] TrackPoints = new Vector2[0];

    public override void Start() {
        //Do nothing
    }

    public override void FixedUpdate() {
        //Do nothing
    }

    /// <summary>
    /// add or remove spots on the track list.
    /// </summary>
    /// <param name="add">The ammount to modify the arrays size by. (Positive to increase, negative to decrease)</param>
    public void addTrackPoint(int add) {
        // Shrinking below zero is ignored and leaves the array untouched.
        if (TrackPoints.Length + add < 0) {
            return;
        }
        Size = TrackPoints.Length + add;
        trackPointsList = TrackPoints;
        // Points are copied up to the shorter length: growing pads with zero vectors, shrinking
        // drops the last points.
        TrackPoints = new Vector2[Size];
        if (trackPointsList.Length > 0) {
            for (int i = 0; i <= trackPointsList.Length - 1 && i <= TrackPoints.Length - 1; i++) {
                TrackPoints[i] = trackPointsList[i];
            }
        }
    }
}
