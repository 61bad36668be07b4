using UnityEngine;

public class WbRotateWithComponent : WbVehicleComponent {
	//A,B and C should be as the angles in cosines law documentation http://en.wikipedia.org/wiki/Law_of_cosines
	public Transform A;
  public Transform B;
  public Transform D;
	Transform parentTransform;
  public float offset = 0f;
  public bool isEnabled = true;
  
  public Vector3 initDirectionCB = Vector3.zero;
  public Vector3 initDirectionBA = Vector3.zero;


  private const double Rad2Degree = 360 / (System.Math.PI * 2);
  public double aLength;
  public double bLength;
  public double cLength;
  public double dLength;
  public double abLength;
  public bool flipCBRotation = false;
  public bool lockYAxis = false;
  public bool lockZAxis = false;

  public bool properSetup = true;

  public bool precisionProblem = false;
  public float acosAngle = 1.5f;
  public float lerpAngle = 1.53f;


  public override void initComponent() {
    CheckSetup();
  }

  public override void updateComponent() {
    CalculateRotation();
  }

  
  public override void resetComponent() {
    CalculateRotation();
  }
  
  public override void remoteUpdateComponent() {
    CalculateRotation();
  }


  public void CalculateRotation() {
    if (!isEnabled || !properSetup) return;

      Vector3 BAdirection = A.position - B.position;
      Vector3 CBdirection = B.position - transform.position;
      Vector3 a = transform.InverseTransformPoint(A.position);
      double CALength = Magnitude(a);


      double angleCBA = GetAlphaAngle(aLength, CALength, bLength);
      double angleDCA = GetAlphaAngle(dLength, cLength, CALength);

      if (double.IsNaN(angleCBA))
        angleCBA = 0;

      if (CALength >= abLength) {
        // when a and b are parallel, a.cross(b) does not give 
        // a plane when the angle goes above a and b length is
        // the line is straight
        // use acos in this case
        precisionProblem = true;

        Vector3 viewDir = A.position - transform.position;
        float angleCBAParallel = Vector3.Angle(viewDir, CBdirection);
        angleCBA = Mathf.Lerp(0, acosAngle, Mathf.InverseLerp(0, lerpAngle, angleCBAParallel));
      } else {
        precisionProblem = false;
      }

      if (double.IsNaN(angleDCA))
        angleDCA = 0;
      

      float crossSign = Vector3.Dot(BAdirection, parentTransform.TransformVector(initDirectionCB));
      double rot = 0;
      if (crossSign > 0) rot = angleCBA + angleDCA;
      else rot = -angleCBA + angleDCA;

      Quaternion refCBRotation = Quaternion.LookRotation(CBdirection, parentTransform.TransformVector(initDirectionCB));
      Quaternion localCBRotation = Quaternion.Inverse(parentTransform.rotation) * refCBRotation;

      if (lockYAxis || lockZAxis) {
        localCBRotation = Quaternion.Euler(
          localCBRotation.eulerAngles.x, 
          lockYAxis ? 0 : localCBRotation.eulerAngles.y, 
          lockZAxis ? 0 : localCBRotation.eulerAngles.z);
      }

      Quaternion totalRotation = Quaternion.identity;
      totalRotation = localCBRotation * Quaternion.Euler((float)-rot+offset, 0, 0);
		  transform.rotation = parentTransform.rotation * totalRotation;
	}


  public void CheckSetup() {
    parentTransform = transform.parent;
    properSetup = true;
    if (parentTransform == null) {
      properSetup = false;
      Debug.Log("RotateWith: This object has no parent transform. Calculation can't be done.", this.gameObject);
    }
  }

  public void SetInitialDirection() {
    if (Application.isPlaying) 
      return;

    if (A == null || B == null || D == null || transform.parent == null)
      return;

    GameObject dummy = new GameObject("Ref CB");
    Transform dummyTransform = dummy.transform;
    dummyTransform.parent = transform.parent;
    dummyTransform.position = transform.position;

    Vector3 CBdir = B.position - transform.position;
    Vector3 zeroInit = A.position - B.position;
    Quaternion initRotation = Quaternion.LookRotation(CBdir, flipCBRotation ? -zeroInit : zeroInit );

    dummyTransform.rotation = initRotation;    
    initDirectionCB = transform.parent.InverseTransformDirection(dummyTransform.up);
    GameObject.DestroyImmediate(dummy);

    dummy = new GameObject("Ref BA");
    dummyTransform = dummy.transform;
    dummyTransform.parent = transform.parent;
    dummyTransform.position = B.position;
    Vector3 BAdir = transform.position - B.position;
    Quaternion initBARotation = Quaternion.LookRotation(zeroInit, BAdir);

    dummyTransform.rotation = initBARotation;    
    initDirectionBA = transform.parent.InverseTransformDirection(dummyTransform.up);
    GameObject.DestroyImmediate(dummy);


    Vector3 a = A.position - B.position;
    Vector3 b = transform.position - B.position;
    Vector3 c = transform.position - D.position;
    Vector3 d = D.position - A.position;

    aLength = Magnitude(a);
    bLength = Magnitude(b);
    cLength = Magnitude(c);
    dLength = Magnitude(d);
    abLength = aLength + bLength;
  }

  private double GetAlphaAngle(double a, double b, double c) {
    return System.Math.Acos((a * a - b * b - c * c) / (-2 * b * c)) * Rad2Degree;
  }

  private double Magnitude(Vector3 a) {
    return System.Math.Sqrt(a.x * a.x + a.y * a.y + a.z * a.z);
  }

#if UNITY_EDITOR
  public void DrawGizmos() {
    if (A == null || B == null || D == null)
      return;

    Debug.DrawLine(transform.position, A.position, Color.gray);
    Debug.DrawLine(transform.position, D.position, Color.green);
    Debug.DrawLine(B.position, transform.position, Color.blue);
    Debug.DrawLine(B.position, A.position, Color.red);
    Debug.DrawLine(D.position, A.position, Color.yellow);
  }
#endif

}
