<?xml version="1.0" encoding="utf-8"?>
<!-- A BASDA eBIS-XML Order shown as an HTML page. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8"/>
  <xsl:template match="/Order">
    <html><body>
      <h2>Order&#160;<xsl:value-of select="OrderReferences/BuyersOrderNumber"/></h2>
      <p>Date: <xsl:value-of select="OrderDate"/><br/>From: <xsl:value-of select="Supplier/Party"/><br/>To: <xsl:value-of select="Buyer/Party"/></p>
      <table border="1">
        <tr><th>Line</th><th>Product code</th><th>Your code</th><th>Description</th><th>Quantity</th><th>Unit price</th><th>Total</th></tr>
        <xsl:for-each select="OrderLine">
          <tr><td><xsl:value-of select="LineNumber"/></td><td><xsl:value-of select="Product/SuppliersProductCode"/></td>
            <td><xsl:value-of select="Product/BuyersProductCode"/></td><td><xsl:value-of select="Product/Description"/></td>
            <td><xsl:value-of select="Quantity/Amount"/></td><td><xsl:value-of select="Price/UnitPrice"/></td><td><xsl:value-of select="LineTotal"/></td></tr>
        </xsl:for-each>
      </table>
      <p>Net: <xsl:value-of select="OrderTotal/GoodsValue"/><br/>VAT: <xsl:value-of select="OrderTotal/TaxTotal"/><br/>Total: <xsl:value-of select="OrderTotal/GrossPaymentTotal"/></p>
    </body></html>
  </xsl:template>
</xsl:stylesheet>
