/*
 * Handles in-app purchase results, tracks how many elivator objects are in flight, holds the Chui
 * mode state, and answers per-cell questions about the board grid. PurchaseCorns matches the
 * product string, grants the reward, clears IAPConnection's Purchasing flag and reports to Umeng;
 * paid branches then call PurchaseComplete, which adds to running totals, saves them to
 * PlayerPrefs and reports the single payment to the data server and Firebase. The cell queries
 * first bound-check xCo against row and yCo against colum. They then test for an empty cell using
 * either cubesTypeReflection with cubesScriptReflection or _cubeData with GetComponent. The count
 * methods scan allCubes rather than the grid.
 */
using UnityEngine;
using System;

// 游戏整体逻辑类
public partial class GameEngine : MonoBehaviour
{
    // 记录累计购买金额与次数，并上报
    private void PurchaseComplete(int dollarsAmt)
    {
        // Running totals grow by the amount the caller passes, which PurchaseCorns supplies as the
        // same number it gives Umeng.GA.Pay first (1, 2, 4 and so on). For example, buying "2000C"
        // and then "5000C" leaves the amount at 3 and the times at 2.
        _purchaseTotalAmount += dollarsAmt;
        _purchaseTotalTimes++;
        // Both totals are written and PlayerPrefs.Save is called straight away, so a purchase is
        // on disk before the analytics calls below run.
        PlayerPrefs.SetInt(PURCHASE_TOTAL_AMT_RECORD, _purchaseTotalAmount);
        PlayerPrefs.SetInt(PURCHASE_TOTAL_TIMES_RECORD, _purchaseTotalTimes);
        PlayerPrefs.Save();

        // Both reports receive only this purchase's amount, not the running totals just stored.
        DataServerManager.GetInstance().UploadPaymentData(dollarsAmt);
        FireBaseManager.GetInstance().AnalyticsPurchaseFinish(dollarsAmt);
    }

    // 购买回调，根据返回的商品标识发放奖励
    public void PurchaseCorns(string result)
    {
        // result must be non-null, because Equals is called on it directly. Matching is exact and
        // case-sensitive, so a string that fits no branch changes nothing and leaves Purchasing as
        // it was.
        Debug.Log("PurchaseCorns   callback result=" + result);
        // Each coin pack branch follows the same order: add the coins, show the message, clear
        // Purchasing so another purchase can start, report to Umeng, then record totals. The coin
        // count is also passed as Umeng's third argument.
        if (result.Equals("2000C"))
        {
            UserManager.GetInstance().AddCorns(2000);
            MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
            IAPConnection.GetInstance().Purchasing = false;
            Umeng.GA.Pay(1, Umeng.GA.PaySource.AppStore, 2000);
            PurchaseComplete(1);
        }
        else if (result.Equals("5000C"))
        {
            UserManager.GetInstance().AddCorns(5000);
            MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
            IAPConnection.GetInstance().Purchasing = false;
            Umeng.GA.Pay(2, Umeng.GA.PaySource.AppStore, 5000);
            PurchaseComplete(2);
        }
        else if (result.Equals("12000C"))
        {
            UserManager.GetInstance().AddCorns(12000);
            MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
            IAPConnection.GetInstance().Purchasing = false;
            Umeng.GA.Pay(4, Umeng.GA.PaySource.AppStore, 12000);
            PurchaseComplete(4);
        }
        else if (result.Equals("21000C"))
        {
            UserManager.GetInstance().AddCorns(21000);
            MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
            IAPConnection.GetInstance().Purchasing = false;
            Umeng.GA.Pay(6, Umeng.GA.PaySource.AppStore, 21000);
            PurchaseComplete(6);
        }
        else if (result.Equals("32000C"))
        {
            UserManager.GetInstance().AddCorns(32000);
            MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
            IAPConnection.GetInstance().Purchasing = false;
            Umeng.GA.Pay(8, Umeng.GA.PaySource.AppStore, 32000);
            PurchaseComplete(8);
        }
        else if (result.Equals("45000C"))
        {
            UserManager.GetInstance().AddCorns(45000);
            MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
            IAPConnection.GetInstance().Purchasing = false;
            Umeng.GA.Pay(10, Umeng.GA.PaySource.AppStore, 45000);
            PurchaseComplete(10);
        }
        else if (result.Equals("99999C"))
        {
            UserManager.GetInstance().AddCorns(99999);
            MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
            IAPConnection.GetInstance().Purchasing = false;
            Umeng.GA.Pay(18, Umeng.GA.PaySource.AppStore, 99999);
            PurchaseComplete(18);
        }
        else if (result.Equals("199999C"))
        {
            UserManager.GetInstance().AddCorns(199999);
            MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
            IAPConnection.GetInstance().Purchasing = false;
            Umeng.GA.Pay(34, Umeng.GA.PaySource.AppStore, 199999);
            PurchaseComplete(34);
        }
        else if (result.Equals("399999C"))
        {
            UserManager.GetInstance().AddCorns(399999);
            MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
            IAPConnection.GetInstance().Purchasing = false;
            Umeng.GA.Pay(60, Umeng.GA.PaySource.AppStore, 399999);
            PurchaseComplete(60);
        }
        else if (result.Equals("599999C"))
        {
            UserManager.GetInstance().AddCorns(599999);
            MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
            IAPConnection.GetInstance().Purchasing = false;
            Umeng.GA.Pay(80, Umeng.GA.PaySource.AppStore, 599999);
            PurchaseComplete(80);
        }
        else if (result.Equals("2MIN"))
        {
            MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
            IAPConnection.GetInstance().Purchasing = false;
            UserManager.GetInstance().Plus2Min = true;
            Umeng.GA.Pay(3, Umeng.GA.PaySource.AppStore, 2000);
            PurchaseComplete(3);
        }
        else if (result.Equals("5MIN"))
        {
            MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
            IAPConnection.GetInstance().Purchasing = false;
            UserManager.GetInstance().Plus5Min = true;
            Umeng.GA.Pay(6, Umeng.GA.PaySource.AppStore, 2000);
            PurchaseComplete(6);
        }
        else if (result.Equals("REMOVEAD"))
        {
            MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
            IAPConnection.GetInstance().Purchasing = false;
            UserManager.GetInstance().AdDisabled = true;
            AdBannerManager.GetInstance().DisableAd();
            MyUIRoot.GetInstance().ResetGameEnginePos();
            Umeng.GA.Pay(2, Umeng.GA.PaySource.AppStore, 2000);
            PurchaseComplete(2);
        }
        else if (result.Equals("Pack1"))
        {
            MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
            IAPConnection.GetInstance().Purchasing = false;
            UserManager.GetInstance().AddCorns(50000);
            PackageManager.GetInstance().AddBooster(1, 4);
            PackageManager.GetInstance().AddBooster(2, 4);
            PackageManager.GetInstance().AddBooster(8, 1);
            Umeng.GA.Pay(10, Umeng.GA.PaySource.AppStore, 2000);
            PurchaseComplete(10);
        }
        else if (result.Equals("Pack2"))
        {
            MessageWindow.GetInstance().ShowWarning("Purchase succeed. Have fun!");
            IAPConnection.GetInstance().Purchasing = false;
            UserManager.GetInstance().AddCorns(100000);
            PackageManager.GetInstance().AddBooster(3, 5);
            PackageManager.GetInstance().AddBooster(4, 6);
            PackageManager.GetInstance().AddBooster(10, 2);
            Umeng.GA.Pay(20, Umeng.GA.PaySource.AppStore, 2000);
            PurchaseComplete(20);
        }
        else if (result.Equals("FAIL"))
        {
            MessageWindow.GetInstance().ShowWarning("Purchase failed! Try it later!");
            IAPConnection.GetInstance().Purchasing = false;
        }
        else if (result.Equals("RESTORE-F"))
        {
            MessageWindow.GetInstance().ShowWarning("Restore failed! Try it later!");
            IAPConnection.GetInstance().Purchasing = false;
        }
        else if (result.Equals("RESTORE-2MIN"))
        {
            UserManager.GetInstance().Plus2Min = true;
            MessageWindow.GetInstance().ShowWarning("Restore succeed. Have fun!!");
            IAPConnection.GetInstance().Purchasing = false;
        }
        else if (result.Equals("RESTORE-5MIN"))
        {
            UserManager.GetInstance().Plus5Min = true;
            MessageWindow.GetInstance().ShowWarning("Restore succeed. Have fun!!");
            IAPConnection.GetInstance().Purchasing = false;
        }
        else if (result.Equals("RESTORE-FULL"))
        {
            UserManager.GetInstance().Plus5Min = true;
            UserManager.GetInstance().AdDisabled = true;
            AdBannerManager.GetInstance().DisableAd();
            MyUIRoot.GetInstance().ResetGameEnginePos();
            MessageWindow.GetInstance().ShowWarning("Restore succeed. Have fun!!");
            IAPConnection.GetInstance().Purchasing = false;
        }
        else if (result.Equals("RESTORE-AD"))
        {
            MessageWindow.GetInstance().ShowWarning("Restore succeed. Have fun!!");
            IAPConnection.GetInstance().Purchasing = false;
            UserManager.GetInstance().AdDisabled = true;
            AdBannerManager.GetInstance().DisableAd();
            MyUIRoot.GetInstance().ResetGameEnginePos();
        }
    }

    // 有elivator飞出时，增加计数
    public void NotifyElivatorBirth()
    {
        // Every birth needs exactly one matching end. There is no clamp, so an extra end drives
        // the count to -1 and the next birth only brings it back to 0.
        ++_elivatorNum;
    }

    // elivator飞行结束时，减少计数
    public void NotifyElivatorEnd()
    {
        --_elivatorNum;
    }

    // 游戏中是否有elivator正在飞行
    public bool IsElivatorFlying()
    {
        // True while at least one birth has not been matched by an end.
        return _elivatorNum > 0;
    }

    /// <summary>
    /// Setting the mode to true only stores the flag. Setting it to false also moves the ChuiScript
    /// object away and resets the coordinates, and it does this even if the mode was already false.
    /// </summary>
    public bool ChuiMode
    {
        get{ return chuiMode; }
        set{
            chuiMode = value;
            if (!chuiMode)
            {
                ChuiScript.GetInstance().transform.localPosition = new Vector3(0, 2000, -2);
                // -1 in both coordinates serves as the reset value; the chained assignment sets
                // chuiX and chuiY together.
                chuiX = chuiY = -1;
            }
        }
    }
    /// <summary>
    /// Plain accessors with no range check; callers may store any int, including values outside row
    /// and colum.
    /// </summary>
    public int ChuiX
    {
        get{ return chuiX; }
        set{ chuiX = value; }
    }
    public int ChuiY
    {
        get{ return chuiY; }
        set{ chuiY = value;}
    }

    public int CurrentWindowStartRow
    {
        get { return _currentWindowStartRow;}
    }
    
    /// <summary>
    /// For stages with more than 10 rows, the value comes from the window start: a start of 3 gives
    /// 13. Smaller stages use StageManager's toppest row plus one instead, so the window start is
    /// ignored there.
    /// </summary>
    public int CurrentTopRow
    {
        get
        {
            if (StageData.GetInstance().GetStageRow() > 10)
            {
                return _currentWindowStartRow + 10;
            }
            else
            {
                return StageManager.GetInstance().GetToppestRow() + 1;
            }
        }
    }
    
    /// <summary>
    /// Read-only view of scoreFactorMagic; this file never changes it.
    /// </summary>
    public int ScoreFactorMagic{
        get { return scoreFactorMagic; }
    }
    
    /// <summary>
    /// Out-of-range coordinates return false instead of throwing. An empty cell, marked by a type
    /// of 0 or less, also returns false. Only a trapped cube whose TrappedType is exactly 2 returns
    /// true.
    /// </summary>
    public bool IsFixedTrappedFruit(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= this.row)
		{
			return false;
		}
		else if (yCo < 0 || yCo >= this.colum)
		{
			return false;
		}

		if (cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;	// 该处已无cube
		}

		// 2: 固定陷阱水果
		if (cubesScriptReflection[xCo, yCo].Trapped && (cubesScriptReflection[xCo, yCo].TrappedType == 2))
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Like the queries down to IsCubeCloudWall, this uses cubesTypeReflection only as the
	/// emptiness test and asks cubesScriptReflection for the answer. Both arrays must stay in step
	/// for the same cell.
	/// </summary>
	public bool IsCubeKey(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= this.row)
		{
			return false;
		}
		else if (yCo < 0 || yCo >= this.colum)
		{
			return false;
		}

		if (cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;	// 该处已无cube
		}

		return cubesScriptReflection[xCo, yCo].IsKeyCube();
	}
	/// <summary>
	/// Each of the chain queries that follow asks the cube script a separate predicate, so a cell
	/// can answer differently for chained, lock-chained and single-chained.
	/// </summary>
	public bool IsCubeChained(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= this.row)
		{
			return false;
		}
		else if (yCo < 0 || yCo >= this.colum)
		{
			return false;
		}
		
		if (cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;	// 该处已无cube
		}
		
		return cubesScriptReflection[xCo, yCo].IsChained();
	}
	public bool IsCubeLockChained(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= this.row)
		{
			return false;
		}
		else if (yCo < 0 || yCo >= this.colum)
		{
			return false;
		}
		
		if (cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;	// 该处已无cube
		}
		
		return cubesScriptReflection[xCo, yCo].IsChainLock();
	}
	public bool IsCubeChainedSingle(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= this.row)
		{
			return false;
		}
		else if (yCo < 0 || yCo >= this.colum)
		{
			return false;
		}
		
		if (cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;	// 该处已无cube
		}
		
		return cubesScriptReflection[xCo, yCo].IsChainedSingle();
	}
	/// <summary>
	/// IsCubeMusked and IsCubeSpreadIce call different predicates on the same script, so one does
	/// not imply the other.
	/// </summary>
	public bool IsCubeMusked(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= this.row)
		{
			return false;
		}
		else if (yCo < 0 || yCo >= this.colum)
		{
			return false;
		}
		
		if (cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;	// 该处已无cube
		}
		
		return cubesScriptReflection[xCo, yCo].IsMusked();
	}
    /// <summary>
    /// Uses the same IsMuskSpreadIce predicate that CubeSpreadIceNum counts across allCubes.
    /// </summary>
    public bool IsCubeSpreadIce(int xCo, int yCo)
    {
        if (xCo < 0 || xCo >= this.row)
        {
            return false;
        }
        else if (yCo < 0 || yCo >= this.colum)
        {
            return false;
        }

        if (cubesTypeReflection[xCo, yCo] <= 0)
        {
            return false;	// 该处已无cube
        }

        return cubesScriptReflection[xCo, yCo].IsMuskSpreadIce();
    }
    /// <summary>
    /// Same bounds and emptiness checks as above; the answer comes entirely from the script's
    /// IsFixedCube.
    /// </summary>
    public bool IsCubeFixed(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= this.row)
		{
			return false;
		}
		else if (yCo < 0 || yCo >= this.colum)
		{
			return false;
		}
		
		if (cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;	// 该处已无cube
		}
		
		return cubesScriptReflection[xCo, yCo].IsFixedCube();
	}
	/// <summary>
	/// Uses the predicate CubeEnemyNum counts, so a true here means the cube is among those counted
	/// there.
	/// </summary>
	public bool IsCubeEnemy(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= this.row)
		{
			return false;
		}
		else if (yCo < 0 || yCo >= this.colum)
		{
			return false;
		}
		
		if (cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;	// 该处已无cube
		}
		
		return cubesScriptReflection[xCo, yCo].IsEnemyCube();
	}
	/// <summary>
	/// Uses the predicate that CubePiggyNum counts.
	/// </summary>
	public bool IsCubePiggy(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= this.row)
		{
			return false;
		}
		else if (yCo < 0 || yCo >= this.colum)
		{
			return false;
		}

		if (cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;	// 该处已无cube
		}
		
		return cubesScriptReflection[xCo, yCo].IsPiggyCube();
	}
	public bool IsCubeBall(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= this.row)
		{
			return false;
		}
		else if (yCo < 0 || yCo >= this.colum)
		{
			return false;
		}
		
		if (cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;	// 该处已无cube
		}
		
		return cubesScriptReflection[xCo, yCo].IsBallCube();
	}
	public bool IsCubeEggy(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= this.row)
		{
			return false;
		}
		else if (yCo < 0 || yCo >= this.colum)
		{
			return false;
		}
		
		if (cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;	// 该处已无cube
		}
		
		return cubesScriptReflection[xCo, yCo].IsEggyCube();
	}
	public bool IsCubeUFO(int xCo, int yCo)
	{
		if (xCo < 0 || xCo >= this.row)
		{
			return false;
		}
		else if (yCo < 0 || yCo >= this.colum)
		{
			return false;
		}
		
		if (cubesTypeReflection[xCo, yCo] <= 0)
		{
			return false;	// 该处已无cube
		}
		
		return cubesScriptReflection[xCo, yCo].IsUFOCube();
	}
	/// <summary>
	/// The queries from here to IsCubeCloudWall keep the same checks in a compact brace style;
	/// their behavior matches the ones above.
	/// </summary>
	public bool IsCubeHat(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (cubesTypeReflection[xCo,yCo] <= 0) 
		{
			return false;    // 该处已无cube
		}
		
		return cubesScriptReflection[xCo,yCo].IsHatCube();
	}
	public bool IsCubeFoam(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (cubesTypeReflection[xCo,yCo] <= 0) 
		{
			return false;    // 该处已无cube
		}
		
		return cubesScriptReflection[xCo,yCo].IsFoamCube();
	}
	public bool IsCubeFoamFix(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (cubesTypeReflection[xCo,yCo] <= 0) 
		{
			return false;    // 该处已无cube
		}
		
		return cubesScriptReflection[xCo,yCo].IsFoamCubeFix();
	}
	public bool IsCubeMushroom(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (cubesTypeReflection[xCo,yCo] <= 0) 
		{
			return false;    // 该处已无cube
		}
		
		return cubesScriptReflection[xCo,yCo].IsMushroomCube(); 
	}
	public bool IsCubeCloudWall(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (cubesTypeReflection[xCo,yCo] <= 0) 
		{
			return false;    // 该处已无cube
		}
		
		return cubesScriptReflection[xCo,yCo].IsCloudWallCube();
	}


	/// <summary>
	/// From here on, emptiness is a null entry in _cubeData rather than a type of 0 or less. The
	/// script is fetched with GetComponent on each call, so a non-null cell object must carry a
	/// GameCube component.
	/// </summary>
	public bool IsCubeFlower(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] == null) 
		{
			return false;    // 该处已无cube
		}
		
		GameCube scriptGameCube = (GameCube)_cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		return scriptGameCube.IsFlowerCube();
	}
	public bool IsCubeIceHeart(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] == null) 
		{
			return false;    // 该处已无cube
		}
		
		GameCube scriptGameCube = (GameCube)_cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		return scriptGameCube.IsIceHeartCube();
	}
	public bool IsCubeCase(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] == null) 
		{
			return false;    // 该处已无cube
		}
		
		GameCube scriptGameCube = (GameCube)_cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		return scriptGameCube.IsCaseCube();
	}
	/// <summary>
	/// Same null test and GetComponent lookup; the result is GameCube's IsWhiteMineCube for that
	/// cell.
	/// </summary>
	public bool IsCubeWhiteMine(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] == null) 
		{
			return false;    // 该处已无cube
		}
		
		GameCube scriptGameCube = (GameCube)_cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		return scriptGameCube.IsWhiteMineCube();
	}
	public bool IsCubeCandyPot(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] == null) 
		{
			return false;    // 该处已无cube
		}
		
		GameCube scriptGameCube = (GameCube)_cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		return scriptGameCube.IsCandyPotCube();
	}
	public bool IsCubeDriftingBottle(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] == null) 
		{
			return false;    // 该处已无cube
		}
		
		GameCube scriptGameCube = (GameCube)_cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		return scriptGameCube.IsDriftingBottleCube();
	}
	public bool IsCubeTwoLight(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] == null) 
		{
			return false;    // 该处已无cube
		}
		
		GameCube scriptGameCube = (GameCube)_cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		return scriptGameCube.IsTwoLightCube();
	}
	public bool IsCubeWasher(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] == null) 
		{
			return false;    // 该处已无cube
		}
		
		GameCube scriptGameCube = (GameCube)_cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		return scriptGameCube.IsWasherCube();
	}
	public bool IsCubeFire(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] == null) 
		{
			return false;    // 该处已无cube
		}
		
		GameCube scriptGameCube = (GameCube)_cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		return scriptGameCube.IsFireCube();
	}
	public bool IsCubeSoap(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] == null) 
		{
			return false;    // 该处已无cube
		}
		
		GameCube scriptGameCube = (GameCube)_cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		return scriptGameCube.IsSoapCube();
	}
	/// <summary>
	/// Returns Trapped for any trap type, while IsFixedTrappedFruit also requires TrappedType 2.
	/// This reads _cubeData, whereas that method reads the reflection arrays.
	/// </summary>
	public bool IsCubeTrapped(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] == null) 
		{
			return false;    // 该处已无cube
		}
		
		GameCube scriptGameCube = (GameCube)_cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		return scriptGameCube.Trapped;
	}
	/// <summary>
	/// Compares the cube type with GameCube.CUBE6 directly instead of calling a predicate on the
	/// script.
	/// </summary>
	public bool IsCube6(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] == null) 
		{
			return false;    // 该处已无cube
		}
		
		GameCube scriptGameCube = (GameCube)_cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		return scriptGameCube.GetCubeType() == GameCube.CUBE6;
	}
	public bool IsCubePumpkin(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] == null) 
		{
			return false;    // 该处已无cube
		}
		
		GameCube scriptGameCube = (GameCube)_cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		return scriptGameCube.IsPumpkinCube();
	}
	/// <summary>
	/// Last of the _cubeData-based queries; out-of-range or empty cells give false like all the
	/// others.
	/// </summary>
	public bool IsCubeHoneyPot(int xCo, int yCo) {
		if (xCo < 0 || xCo >= this.row) {
			return false;
		} else if (yCo < 0 || yCo >= this.colum) {
			return false;
		}
		
		if (_cubeData[xCo, yCo] == null) 
		{
			return false;    // 该处已无cube
		}
		
		GameCube scriptGameCube = (GameCube)_cubeData[xCo, yCo].GetComponent(typeof(GameCube));
		return scriptGameCube.IsHoneyPotCube();
	}
    
    /// <summary>
    /// Counts across every object in allCubes, not the row by colum grid. allCubes must be non-null
    /// here, since only CubeSpreadIceNum checks for null.
    /// </summary>
    public int CubeEnemyNum()
	{
		int num = 0;
		GameCube scriptGameCube;
		foreach (GameObject obj in allCubes)
		{
			scriptGameCube = (GameCube)obj.GetComponent(typeof(GameCube));
			if (scriptGameCube.IsEnemyCube())
			{
				num++;
			}
		}
		return num;
	}

	public int CubeSpreadIceNum()
	{
        int num = 0;
        // With no collection, the count is 0 rather than an exception.
        if (allCubes == null)
            return num;

        GameCube scriptGameCube;
		foreach (GameObject obj in allCubes)
		{
			scriptGameCube = (GameCube)obj.GetComponent(typeof(GameCube));
			if (scriptGameCube.IsMuskSpreadIce())
			{
				num++;
			}
		}
		return num;
	}
	
	/// <summary>
	/// Same scan as CubeEnemyNum; it needs a non-null allCubes, and every object in it must carry
	/// GameCube.
	/// </summary>
	public int CubePiggyNum()
	{
		int num = 0;
		GameCube scriptGameCube;
		foreach (GameObject obj in allCubes)
		{
			scriptGameCube = (GameCube)obj.GetComponent(typeof(GameCube));
			if (scriptGameCube.IsPiggyCube())
			{
				num++;
			}
		}
		return num;
	}
}
